// Stand-in for BepInEx's ConfigEntryBase and ConfigEntry<T>: a bound setting whose value stays inside its acceptable values.
using System;
using System.Collections.Generic;

namespace BepInEx.Configuration;

public abstract class ConfigEntryBase
{
    protected ConfigEntryBase(ConfigFile configFile, ConfigDefinition definition, Type settingType, object defaultValue, ConfigDescription configDescription)
    {
        if (configDescription?.AcceptableValues != null && !settingType.IsAssignableFrom(configDescription.AcceptableValues.ValueType))
            throw new ArgumentException($"The acceptable values hold {configDescription.AcceptableValues.ValueType.Name}, but the setting is {settingType.Name}.");
        ConfigFile = configFile;
        Definition = definition;
        SettingType = settingType;
        DefaultValue = defaultValue;
        Description = configDescription ?? new ConfigDescription("");
    }

    internal ConfigFile ConfigFile { get; }
    public ConfigDefinition Definition { get; }
    public ConfigDescription Description { get; }
    public Type SettingType { get; }
    public object DefaultValue { get; }
    public abstract object BoxedValue { get; set; }

    public string GetSerializedValue() => TomlTypeConverter.ConvertToString(BoxedValue, SettingType);

    /// <summary>Sets the value from its text; text that cannot be read as the setting's type leaves the value as it was, with a warning.</summary>
    public void SetSerializedValue(string value)
    {
        object parsed;
        try { parsed = TomlTypeConverter.ConvertToValue(value, SettingType); }
        catch (Exception e)
        {
            ConfigFile.WarnUnreadable(Definition, e);
            return;
        }
        BoxedValue = parsed;
    }

    protected void OnSettingChanged() => ConfigFile.OnSettingChanged(this);
}

public class ConfigEntry<T> : ConfigEntryBase
{
    private T _typedValue;

    internal ConfigEntry(ConfigFile configFile, ConfigDefinition definition, T defaultValue, ConfigDescription configDescription, T value)
        : base(configFile, definition, typeof(T), defaultValue, configDescription)
    {
        _typedValue = Clamp(value);
    }

    /// <summary>Raised after Value changes.</summary>
    public event EventHandler SettingChanged;

    public T Value
    {
        get => _typedValue;
        set
        {
            value = Clamp(value);
            if (EqualityComparer<T>.Default.Equals(_typedValue, value)) return;
            _typedValue = value;
            SettingChanged?.Invoke(this, new SettingChangedEventArgs(this));
            OnSettingChanged();
        }
    }

    public override object BoxedValue
    {
        get => Value;
        set => Value = (T)value;
    }

    private T Clamp(T value) => Description.AcceptableValues == null ? value : (T)Description.AcceptableValues.Clamp(value);
}

public class SettingChangedEventArgs : EventArgs
{
    public SettingChangedEventArgs(ConfigEntryBase changedSetting) => ChangedSetting = changedSetting;

    public ConfigEntryBase ChangedSetting { get; }
}
