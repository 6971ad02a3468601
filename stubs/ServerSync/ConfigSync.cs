// Stand-in for the ServerSync library's ConfigSync: there is no server here, so nothing is sent and local values stand; it only keeps the registered entries, the locking entry and the version fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using BepInEx.Configuration;

namespace ServerSync;

public abstract class OwnConfigEntryBase
{
    public abstract ConfigEntryBase BaseConfig { get; }
    /// <summary>Whether a server would override the local value.</summary>
    public bool SynchronizedConfig = true;
}

public class SyncedConfigEntry<T> : OwnConfigEntryBase
{
    public SyncedConfigEntry(ConfigEntry<T> sourceConfig) => SourceConfig = sourceConfig;

    public readonly ConfigEntry<T> SourceConfig;
    public override ConfigEntryBase BaseConfig => SourceConfig;
}

public class ConfigSync
{
    private readonly List<OwnConfigEntryBase> _entries = new List<OwnConfigEntryBase>();

    public ConfigSync(string name) => Name = name;

    public readonly string Name;
    public string DisplayName;
    public string CurrentVersion;
    public string MinimumRequiredVersion;
    public bool ModRequired;

    public IReadOnlyList<OwnConfigEntryBase> ConfigEntries => _entries;
    public OwnConfigEntryBase LockingConfigEntry { get; private set; }

    /// <summary>True when the locking entry's value is true (or an enum/number other than 0, e.g. Toggle.On).</summary>
    public bool IsLocked => LockingConfigEntry?.BaseConfig.BoxedValue switch
    {
        null => false,
        string s => bool.TryParse(s, out bool b) && b,
        object value => Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0,
    };

    /// <summary>Registers the entry (once; registering it again gives the same SyncedConfigEntry).</summary>
    public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
    {
        foreach (OwnConfigEntryBase own in _entries)
            if (own is SyncedConfigEntry<T> synced && synced.SourceConfig == configEntry) return synced;
        var added = new SyncedConfigEntry<T>(configEntry);
        _entries.Add(added);
        return added;
    }

    public SyncedConfigEntry<T> AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) where T : IConvertible
    {
        SyncedConfigEntry<T> synced = AddConfigEntry(lockingConfig);
        LockingConfigEntry = synced;
        return synced;
    }
}
