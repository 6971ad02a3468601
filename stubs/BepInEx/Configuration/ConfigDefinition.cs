// Stand-in for BepInEx's ConfigDefinition, ConfigDescription and acceptable values (AcceptableValueBase, AcceptableValueRange<T>).
using System;

namespace BepInEx.Configuration;

public class ConfigDefinition : IEquatable<ConfigDefinition>
{
    private static readonly char[] InvalidChars = { '=', '\n', '\t', '\\', '"', '\'', '[', ']' };

    public ConfigDefinition(string section, string key)
    {
        Check(section, nameof(section));
        Check(key, nameof(key));
        Section = section;
        Key = key;
    }

    public string Section { get; }
    public string Key { get; }

    /// <summary>
    /// Unlike BepInEx, which also rejects a section or key with whitespace at either end, this
    /// check lets such names through.
    /// </summary>
    private static void Check(string value, string name)
    {
        if (value == null) throw new ArgumentNullException(name);
        if (value.IndexOfAny(InvalidChars) >= 0)
            throw new ArgumentException($"Cannot use any of the following characters in a {name}: = \\n \\t \\ \" ' [ ]", name);
    }

    public bool Equals(ConfigDefinition other) => other != null && Section == other.Section && Key == other.Key;
    public override bool Equals(object obj) => Equals(obj as ConfigDefinition);
    public override int GetHashCode() => HashCode.Combine(Section, Key);
    public override string ToString() => $"[{Section}] {Key}";
}

public class ConfigDescription
{
    public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
    {
        Description = description ?? throw new ArgumentNullException(nameof(description));
        AcceptableValues = acceptableValues;
        Tags = tags ?? Array.Empty<object>();
    }

    public string Description { get; }
    public AcceptableValueBase AcceptableValues { get; }
    public object[] Tags { get; }
}

public abstract class AcceptableValueBase
{
    protected AcceptableValueBase(Type valueType) => ValueType = valueType;

    public Type ValueType { get; }
    public abstract object Clamp(object value);
    public abstract bool IsValid(object value);
    /// <summary>The "#" comment line written above the setting in the file.</summary>
    public abstract string ToDescriptionString();
}

public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
{
    public AcceptableValueRange(T minValue, T maxValue) : base(typeof(T))
    {
        if (maxValue == null) throw new ArgumentNullException(nameof(maxValue));
        if (minValue == null) throw new ArgumentNullException(nameof(minValue));
        if (minValue.CompareTo(maxValue) > 0) throw new ArgumentException("minValue must be lower than maxValue", nameof(minValue));
        MinValue = minValue;
        MaxValue = maxValue;
    }

    public T MinValue { get; }
    public T MaxValue { get; }

    public override object Clamp(object value)
    {
        if (MinValue.CompareTo(value) > 0) return MinValue;
        if (MaxValue.CompareTo(value) < 0) return MaxValue;
        return value;
    }

    public override bool IsValid(object value) => MinValue.CompareTo(value) <= 0 && MaxValue.CompareTo(value) >= 0;

    public override string ToDescriptionString() =>
        $"# Acceptable value range: From {TomlTypeConverter.ConvertToString(MinValue, typeof(T))} to {TomlTypeConverter.ConvertToString(MaxValue, typeof(T))}";
}
