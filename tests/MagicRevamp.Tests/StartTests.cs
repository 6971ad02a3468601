/*
 * Checks what plugin startup leaves behind in the shared game fixture. Startup must log no errors,
 * and the written config file must hold the general settings with their defaults and a section for
 * each scroll. The plugin's prefabs must also be registered in the scene.
 */
using System.IO;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class StartTests
{
    private readonly GameFixture _game;

    public StartTests(GameFixture game) => _game = game;

    [Fact]
    public void PluginStartsWithItsConfigAndItsPrefabsInTheWorld()
    {
        Assert.DoesNotContain("[Error", _game.StartLog);
        string config = File.ReadAllText(_game.ConfigFile);
        Assert.Contains("[2- General]", config);
        foreach (string entry in new[] { "Cycle Spell = G", "Spell Hud = On", "Spell Crosshair Color = ", "Spell Name Color = ",
                     "Essence Max Stack Size = 100", "Papers Max Stack Size = 100", "Spells Max Stack Size = 100" })
            Assert.Contains(entry, config);
        Assert.Contains("[Fire Spell I]", config);
        Assert.Contains("[Heal Spell VI]", config);
        // Scroll section names are the localized display names, so they depend on the loaded
        // translations; five elements times tiers 1 through 6 gives 30 sections.
        foreach (string element in new[] { "fire", "ice", "lightning", "poison", "heal" })
            for (int tier = 1; tier <= 6; tier++)
                Assert.Contains($"[{Localization.instance.Localize($"$bmr_scroll_{element}{tier}")}]", config);
        foreach (string scroll in new[] { "meteor", "frostspike", "lightningstorm", "poisonmist", "firewisp", "portal" })
            Assert.Contains($"[{Localization.instance.Localize($"$bmr_scroll_{scroll}")}]", config);
        Assert.NotNull(ZNetScene.instance.GetPrefab("BMR_FireScroll1"));
        Assert.NotNull(ZNetScene.instance.GetPrefab("BMR_SummonBoar"));
    }
}
