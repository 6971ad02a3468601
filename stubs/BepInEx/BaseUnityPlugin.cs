// Stand-in for BepInEx's plug-in base (BepInPlugin, BaseUnityPlugin, PluginInfo): a plug-in gets its config file and log source on creation.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version)
    {
        this.GUID = GUID;
        this.Name = Name;
        this.Version = System.Version.TryParse(Version, out Version parsed) ? parsed : null;
    }

    public string GUID { get; }
    public string Name { get; }
    public Version Version { get; }
}

public class PluginInfo
{
    public BepInPlugin Metadata { get; internal set; }
    public BaseUnityPlugin Instance { get; internal set; }
}

public abstract class BaseUnityPlugin : MonoBehaviour
{
    protected BaseUnityPlugin()
    {
        BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>()
            ?? throw new InvalidOperationException($"{GetType().FullName} has no [BepInPlugin] attribute.");
        Logger = BepInEx.Logging.Logger.CreateLogSource(metadata.Name);
        // True creates a missing file at once; BepInEx's own base passes false, leaving creation
        // to the first Bind.
        Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), true);
    }

    protected ConfigFile Config { get; }
    protected ManualLogSource Logger { get; }
}
