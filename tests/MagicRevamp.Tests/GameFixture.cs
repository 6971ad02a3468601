using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

namespace MagicRevamp.Tests;

/// <summary>Starts the stand-in game with the plug-in once, as the host does, for every test.</summary>
public sealed class GameFixture : IDisposable
{
    public static readonly Vector3 Spawn = new(10f, 0f, 10f);

    public Player Player { get; private set; }
    public string StartLog { get; }
    public string ConfigFile => Path.Combine(Paths.ConfigPath, "seltetor.MagicRevamp.cfg");

    public GameFixture()
    {
        Paths.SetGameRoot(Directory.CreateTempSubdirectory("magicrevamp-").FullName);
        StartLog = Capture(() =>
        {
            Chainloader.Start(typeof(Plugin).Assembly);
            Player = World.Start(Spawn);
            EngineLoop.Step();
        });
    }

    public void Dispose() => EngineLoop.Shutdown();

    /// <summary>What the game prints (messages, log lines) while the action runs.</summary>
    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Step();
    }

    /// <summary>Runs frames until the condition holds, as the game runs on while a file watcher catches up.</summary>
    public static void FramesUntil(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out waiting for the game");
            Thread.Sleep(20);
            EngineLoop.Step();
        }
    }

    /// <summary>An empty inventory, no effects, full health, at the spawn point.</summary>
    public void Reset()
    {
        foreach (ItemDrop.ItemData item in Player.GetInventory().GetAllItems().ToList())
        {
            Player.UnequipItem(item);
            Player.GetInventory().RemoveItem(item, item.m_stack);
        }
        foreach (StatusEffect se in Player.GetSEMan().GetStatusEffects().ToList()) Player.GetSEMan().RemoveStatusEffect(se.name);
        Player.TeleportTo(Spawn, Quaternion.identity, true);
        Player.Heal(1000f);
        Frames(1);
    }

    public ItemDrop.ItemData Give(string prefab, int amount = 1)
    {
        Player.GetInventory().AddItem(ZNetScene.instance.GetPrefab(prefab), amount);
        return Player.GetInventory().GetAllItems().Last(i => i.m_dropPrefab.name == prefab);
    }

    /// <summary>Edits one value in the config file, as a player does with a text editor.</summary>
    public void SetInFile(string section, string key, string value)
    {
        string[] lines = File.ReadAllLines(ConfigFile);
        int start = Array.IndexOf(lines, $"[{section}]");
        Assert.True(start >= 0, $"no section {section}");
        int line = Array.FindIndex(lines, start, l => l.StartsWith(key + " = "));
        lines[line] = $"{key} = {value}";
        File.WriteAllLines(ConfigFile, lines);
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
