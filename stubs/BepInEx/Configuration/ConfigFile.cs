// Stand-in for BepInEx's ConfigFile: binds settings to a plain-text .cfg file ([Section], "## description", "# ..." comments, "Key = value").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BepInEx.Logging;

namespace BepInEx.Configuration;

public class ConfigFile
{
    private static readonly ManualLogSource Log = Logger.CreateLogSource("BepInEx");

    private readonly object _ioLock = new object();
    private readonly Dictionary<(string Section, string Key), ConfigEntryBase> _entries = new Dictionary<(string, string), ConfigEntryBase>();
    // Values read from the file that no bound setting claims; they are kept and written back.
    private readonly Dictionary<(string Section, string Key), string> _orphans = new Dictionary<(string, string), string>();
    private int _saveSuppressed;
    private bool _savePending;

    public ConfigFile(string configPath, bool saveOnInit)
    {
        ConfigFilePath = Path.GetFullPath(configPath ?? throw new ArgumentNullException(nameof(configPath)));
        if (File.Exists(ConfigFilePath)) Reload();
        else if (saveOnInit) Save();
    }

    public string ConfigFilePath { get; }

    /// <summary>Whether setting a value writes the file at once.</summary>
    public bool SaveOnConfigSet { get; set; } = true;

    public event EventHandler ConfigReloaded;
    public event EventHandler<SettingChangedEventArgs> SettingChanged;

    public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null) =>
        Bind(new ConfigDefinition(section, key), defaultValue, configDescription);

    /// <summary>Binds a setting: its value is the one in the file when there is one that can be read, else the default.</summary>
    public ConfigEntry<T> Bind<T>(ConfigDefinition configDefinition, T defaultValue, ConfigDescription configDescription = null)
    {
        if (!TomlTypeConverter.CanConvert(typeof(T)))
            throw new ArgumentException($"Settings of type {typeof(T).Name} are not supported.");
        lock (_ioLock)
        {
            var id = (configDefinition.Section, configDefinition.Key);
            if (_entries.TryGetValue(id, out ConfigEntryBase existing))
                return existing as ConfigEntry<T> ?? throw new InvalidOperationException(
                    $"{configDefinition} is already bound as {existing.SettingType.Name}, not {typeof(T).Name}.");
            T value = defaultValue;
            if (_orphans.Remove(id, out string text))
            {
                try { value = (T)TomlTypeConverter.ConvertToValue(text, typeof(T)); }
                catch (Exception e) { WarnUnreadable(configDefinition, e); }
            }
            var entry = new ConfigEntry<T>(this, configDefinition, defaultValue, configDescription, value);
            _entries[id] = entry;
            if (SaveOnConfigSet) Save();
            return entry;
        }
    }

    public bool TryGetEntry<T>(string section, string key, out ConfigEntry<T> entry) => TryGetEntry(new ConfigDefinition(section, key), out entry);

    public bool TryGetEntry<T>(ConfigDefinition configDefinition, out ConfigEntry<T> entry)
    {
        lock (_ioLock)
        {
            _entries.TryGetValue((configDefinition.Section, configDefinition.Key), out ConfigEntryBase found);
            entry = found as ConfigEntry<T>;
            return entry != null;
        }
    }

    /// <summary>
    /// Reads the file again and sets each bound setting whose value there differs (raising SettingChanged); the file is
    /// written once afterwards when something changed. An IOException or a FormatException (bad line) reaches the caller.
    /// </summary>
    public void Reload()
    {
        lock (_ioLock)
        {
            var values = new List<KeyValuePair<(string, string), string>>();
            string section = "";
            string[] lines = File.ReadAllLines(ConfigFilePath);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                // Here an unclosed '[' line or a line without '=' throws FormatException;
                // BepInEx's own reader skips lines it cannot split on '=' and reads an unclosed
                // '[' line as an ordinary line.
                if (line[0] == '[')
                {
                    if (line[^1] != ']') throw new FormatException($"{ConfigFilePath}, line {n + 1}: a section header must end with ']'.");
                    section = line[1..^1];
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq <= 0) throw new FormatException($"{ConfigFilePath}, line {n + 1}: expected \"Key = value\", a [Section] or a # comment.");
                values.Add(new KeyValuePair<(string, string), string>((section, line[..eq].Trim()), line[(eq + 1)..].Trim()));
            }

            _orphans.Clear();
            _saveSuppressed++;
            try
            {
                foreach (var (id, text) in values)
                {
                    if (_entries.TryGetValue(id, out ConfigEntryBase entry)) entry.SetSerializedValue(text);
                    else _orphans[id] = text;
                }
            }
            finally { _saveSuppressed--; }
        }
        ConfigReloaded?.Invoke(this, EventArgs.Empty);
        if (_savePending) Save();
    }

    /// <summary>Writes every setting and kept orphan value, sections and keys in name order.</summary>
    public void Save()
    {
        lock (_ioLock)
        {
            _savePending = false;
            // BepInEx starts the file with a header naming the owning plug-in and its GUID; this
            // stub, whose constructor takes no owner, writes none.
            var blocks = _entries.Select(e => (e.Key, Text: Describe(e.Value)))
                .Concat(_orphans.Select(o => (o.Key, Text: $"{o.Key.Key} = {o.Value}\n")));
            var sb = new StringBuilder();
            foreach (var section in blocks.GroupBy(b => b.Key.Section).OrderBy(g => g.Key, StringComparer.Ordinal))
            {
                if (sb.Length > 0) sb.Append('\n');
                sb.Append('[').Append(section.Key).Append("]\n");
                foreach (var block in section.OrderBy(b => b.Key.Key, StringComparer.Ordinal))
                    sb.Append('\n').Append(block.Text);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllText(ConfigFilePath, sb.ToString());
        }
    }

    private static string Describe(ConfigEntryBase entry)
    {
        var sb = new StringBuilder();
        if (entry.Description.Description.Length > 0)
            foreach (string line in entry.Description.Description.Replace("\r\n", "\n").Split('\n'))
                sb.Append("## ").Append(line).Append('\n');
        sb.Append("# Setting type: ").Append(entry.SettingType.Name).Append('\n');
        sb.Append("# Default value: ").Append(TomlTypeConverter.ConvertToString(entry.DefaultValue, entry.SettingType)).Append('\n');
        if (entry.Description.AcceptableValues != null)
            sb.Append(entry.Description.AcceptableValues.ToDescriptionString()).Append('\n');
        else if (entry.SettingType.IsEnum)
            sb.Append("# Acceptable values: ").Append(string.Join(", ", Enum.GetNames(entry.SettingType))).Append('\n');
        return sb.Append(entry.Definition.Key).Append(" = ").Append(entry.GetSerializedValue()).Append('\n').ToString();
    }

    internal void OnSettingChanged(ConfigEntryBase entry)
    {
        SettingChanged?.Invoke(this, new SettingChangedEventArgs(entry));
        if (!SaveOnConfigSet) return;
        lock (_ioLock)
        {
            if (_saveSuppressed > 0) _savePending = true;
            else Save();
        }
    }

    internal static void WarnUnreadable(ConfigDefinition definition, Exception e) =>
        Log.LogWarning($"Failed to read value for {definition}: {e.Message}");
}
