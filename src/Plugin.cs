/*
 * Entry point of the mod under BepInEx. Awake binds every configuration entry through one helper,
 * which tags each description as synced or not and registers it with ServerSync. It then sets the
 * locking entry, runs the mod's setup routines, applies all Harmony patches in this assembly and
 * starts watching the config file so outside edits reload at runtime. Update polls the cycle-spell
 * hotkey each frame, and OnDestroy saves the config.
 */
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using HarmonyLib;
using MagicRevamp.Functions;
using ServerSync;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MagicRevamp
{
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        private const string modGUID = "seltetor.MagicRevamp";
        public const string modName = "MagicRevamp";
        public const string modAuthor = "seltetor";
        public const string modVersion = "1.1.6";
        public const string modLink = "https://thunderstore.io/c/valheim/p/seltetor/MagicRevamp/";

        private static string configFileName = $"{modAuthor}.{modName}.cfg";
        private static string configFileFullPath = Paths.ConfigPath + Path.DirectorySeparatorChar + configFileName;

        private static readonly Harmony _harmony = new Harmony(modGUID);
        /// <summary>
        /// The same version is given as both current and minimum, and the mod is marked as required
        /// for the connection.
        /// </summary>
        private static readonly ConfigSync _configSync = new ConfigSync(modGUID) { DisplayName = modName, CurrentVersion = modVersion, MinimumRequiredVersion = modVersion, ModRequired = true };

        private static ConfigEntry<Toggle> _serverConfigLocked;
        private static ConfigEntry<KeyCode> _cycleSpell;
        public static ConfigEntry<Color> _spellCrosshairColor;
        public static ConfigEntry<Color> _spellTextColor;
        public static ConfigEntry<Toggle> _enableSpellHud;
        public static ConfigEntry<int> _scrollsStackSize;
        public static ConfigEntry<int> _essencesStackSize;
        public static ConfigEntry<int> _paperStackSize;
        public static Plugin _instance;
        private static FileSystemWatcher _watcher;

        /// <summary>
        /// Wraps Config.Bind so the description gains a sync tag and the entry is registered with
        /// ServerSync; every call in Awake keeps the default true, so all entries here are
        /// synchronized.
        /// </summary>
        public ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool _synchronizedConfig = true)
        {
            // The acceptable values and tags are carried over, so range limits such as 1 to 999
            // still apply to the rebuilt description.
            ConfigDescription extendedDescription = new ConfigDescription(description.Description + (_synchronizedConfig ? " [Synced with Server]" : " [Not Synced with Server]"), description.AcceptableValues, description.Tags);
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);
            _configSync.AddConfigEntry(configEntry).SynchronizedConfig = _synchronizedConfig;
            return configEntry;
        }
        private void ConfigWatcher()
        {
            // The watcher is filtered to this config file name only. Edits to other BepInEx
            // configs never trigger a reload.
            // Kept in a field: an unreferenced watcher can be collected, and the reloads stop.
            FileSystemWatcher watcher = _watcher = new FileSystemWatcher(Paths.ConfigPath, configFileName);
            watcher.Changed += OnConfigChanged;
            watcher.Created += OnConfigChanged;
            watcher.Renamed += OnConfigChanged;
            watcher.IncludeSubdirectories = true;
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            watcher.EnableRaisingEvents = true;
        }
        private void OnConfigChanged(object sender, FileSystemEventArgs e)
        {
            // A Renamed or Changed event can arrive while the file is absent; in that case the
            // reload is skipped.
            if (!File.Exists(configFileFullPath)) return;
            try
            {
                Logging.LogDebug("OnConfigChanged called..");
                // Reload failures, such as a malformed entry, are caught and logged so they do not
                // escape the watcher's event handler.
                Config.Reload();
            }
            catch
            {
                Logging.LogError($"There was an issue loading your {configFileName}");
                Logging.LogError("Please check you config entries for spelling and format!");
            }
        }
        public void Awake()
        {
            LocalizationManager.Localizer.Load();
            _instance = this;
            _serverConfigLocked = config("1- ServerSync", "Lock Configuration", Toggle.On, new ConfigDescription("If On, the configuration is locked and can be changed by server admins only."));
            // This must follow the binding above: the lock entry is first bound as a normal synced
            // entry, then registered as the locking entry.
            _configSync.AddLockingConfigEntry(_serverConfigLocked);

            _cycleSpell = config("2- General", "Cycle Spell", KeyCode.G, new ConfigDescription("Hotkey to press to cycle through spells in inventory."));
            _spellCrosshairColor = config("2- General", "Spell Crosshair Color", new Color(255, 255, 255, 1), new ConfigDescription("Use to modify the custom crosshairs color."));
            _spellTextColor = config("2- General", "Spell Name Color", new Color(255, 255, 255, 1), new ConfigDescription("Use to modify the spells name color."));
            _enableSpellHud = config("2- General", "Spell Hud", Toggle.On, new ConfigDescription("Enable/Disables custom spell hud (spell crosshair and spell names)."));
            // Stack sizes are limited to 1 through 999 by the acceptable-value range, and each
            // defaults to 100.
            _essencesStackSize = config("2- General", "Essence Max Stack Size", 100, new ConfigDescription("Essences max stack size (ie. fire essence, ice essence.. etc).", new AcceptableValueRange<int>(1, 999)));
            _paperStackSize = config("2- General", "Papers Max Stack Size", 100, new ConfigDescription("Papers max stack size.", new AcceptableValueRange<int>(1, 999)));
            _scrollsStackSize = config("2- General", "Spells Max Stack Size", 100, new ConfigDescription("Spells max stack size (ie. Fire Spell.. etc).", new AcceptableValueRange<int>(1, 999)));

            // These setup calls run before any patch is applied; the HUD and wisp code later load
            // assets from PrefabSetups._magicBundle.
            SummonHelper.CloneContainer();
            ConfigSetup.Init();
            PrefabSetups.Init();

            _harmony.PatchAll(Assembly.GetExecutingAssembly());

            ConfigWatcher();
        }
        private void OnDestroy()
        {
            Config.Save();
        }
        private void Update()
        {
            // The hotkey is polled only in the main scene, once input exists, while no password
            // dialog is open and after the entry is bound.
            if (SceneManager.GetActiveScene().name != "main")
            {
                return;
            }
            if (ZInput.instance == null || ZNet.instance.InPasswordDialog())
            {
                return;
            }
            if (_cycleSpell == null)
            {
                return;
            }
            Player player = Player.m_localPlayer;
            // GetKeyDown is true only on the frame the key is pressed, so holding the key cycles
            // once; TakeInput blocks the key while the player cannot act.
            if (Input.GetKeyDown(_cycleSpell.Value) && player != null && player.TakeInput())
            {
                CycleSpells.CycleSpell();
            }
        }
    }

    /// <summary>
    /// Backing type for on/off config entries; callers compare against On, so any other value
    /// behaves as off.
    /// </summary>
    public enum Toggle
    {
        Off = 0,
        On = 1
    }
}
