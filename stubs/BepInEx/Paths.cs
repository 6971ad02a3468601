// Stand-in for BepInEx's Paths: the folders under a game folder that the host chooses with SetGameRoot.
using System;
using System.IO;

namespace BepInEx;

public static class Paths
{
    /// <summary>The game folder; until the host sets one, the folder the program runs from.</summary>
    public static string GameRootPath { get; private set; } = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
    public static string BepInExRootPath => Path.Combine(GameRootPath, "BepInEx");
    public static string ConfigPath => Path.Combine(BepInExRootPath, "config");
    public static string PluginPath => Path.Combine(BepInExRootPath, "plugins");

    /// <summary>Sets the game folder and creates BepInEx/config and BepInEx/plugins under it. Call it before any plug-in type is touched.</summary>
    public static void SetGameRoot(string path)
    {
        GameRootPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        Directory.CreateDirectory(ConfigPath);
        Directory.CreateDirectory(PluginPath);
    }
}
