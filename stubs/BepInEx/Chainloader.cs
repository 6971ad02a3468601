// Stand-in for BepInEx's Chainloader: creates each [BepInPlugin] class of the given assemblies on one manager object, which runs its Awake.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace BepInEx.Bootstrap;

public static class Chainloader
{
    private static GameObject _manager;

    /// <summary>The started plug-ins by GUID.</summary>
    public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

    /// <summary>
    /// Loads only the assemblies passed in and checks no dependencies or processes; BepInEx's own
    /// Start takes no arguments and scans its plug-in folder.
    /// </summary>
    public static List<BaseUnityPlugin> Start(params Assembly[] assemblies)
    {
        var started = new List<BaseUnityPlugin>();
        foreach (Assembly assembly in assemblies)
        {
            foreach (System.Type type in assembly.GetTypes())
            {
                BepInPlugin metadata = type.GetCustomAttribute<BepInPlugin>();
                if (metadata == null || type.IsAbstract || !typeof(BaseUnityPlugin).IsAssignableFrom(type))
                    continue;
                if (PluginInfos.ContainsKey(metadata.GUID))
                {
                    Logging.Logger.CreateLogSource("BepInEx").LogWarning($"Skipping {type.FullName}: a plug-in with GUID {metadata.GUID} is already started.");
                    continue;
                }
                if (_manager == null)
                {
                    _manager = new GameObject("BepInEx_Manager");
                    Object.DontDestroyOnLoad(_manager);
                }
                var info = new PluginInfo { Metadata = metadata };
                PluginInfos[metadata.GUID] = info;
                try
                {
                    info.Instance = (BaseUnityPlugin)_manager.AddComponent(type);
                    started.Add(info.Instance);
                }
                catch (System.Exception e)
                {
                    Logging.Logger.CreateLogSource("BepInEx").LogError($"Error loading [{metadata.Name} {metadata.Version}]: {e.GetBaseException()}");
                }
            }
        }
        return started;
    }
}
