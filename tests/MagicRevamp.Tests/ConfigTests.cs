/*
 * Checks that fire-scroll damage settings reach the scroll prefabs: a file edit arrives once
 * frames let the watcher reload it, a value set in code applies at once, out-of-range numbers are
 * clamped to the nearest end, and non-numeric text keeps the old value and logs a warning.
 */
using MagicRevamp.Functions;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class ConfigTests
{
    private readonly GameFixture _game;

    public ConfigTests(GameFixture game) => _game = game;

    private static HitData.DamageTypes Damages(string prefab) => ZNetScene.instance.GetPrefab(prefab).GetComponent<ItemDrop>().m_itemData.m_shared.m_damages;

    [Fact]
    public void EditingTheFileReachesTheItemThroughTheWatcher()
    {
        string log = GameFixture.Capture(() =>
        {
            _game.SetInFile("Fire Spell I", "Fire Damage", "30");
            GameFixture.FramesUntil(() => Damages("BMR_FireScroll1").m_fire == 30f);
        });
        Assert.Contains("OnConfigChanged called..", log);
        ConfigSetup._fireScroll1Dmg.Value = 22f;
        Assert.Equal(22f, Damages("BMR_FireScroll1").m_fire);
    }

    [Fact]
    public void ValuesPastTheRangeAreClampedAndUnreadableOnesKeepTheOldValue()
    {
        ConfigSetup._fireScroll2Dmg.Value = 5000f;
        // 5000 is past the top of the range, so it is stored as 75.
        Assert.Equal(75f, ConfigSetup._fireScroll2Dmg.Value);
        ConfigSetup._fireScroll2Dmg.Value = 44f;

        string log = GameFixture.Capture(() =>
        {
            _game.SetInFile("Fire Spell III", "Fire Damage", "lots");
            _game.SetInFile("Fire Spell II", "Fire Damage", "-5");
            GameFixture.FramesUntil(() => ConfigSetup._fireScroll2Dmg.Value == 1f);
        });
        Assert.Equal(1f, Damages("BMR_FireScroll2").m_fire);
        // Fire Spell III was set to 'lots', which does not parse, so it keeps 66.
        Assert.Equal(66f, ConfigSetup._fireScroll3Dmg.Value);
        Assert.Contains("Fire Damage", log);
        Assert.Contains("[Warning", log);
        ConfigSetup._fireScroll2Dmg.Value = 44f;
    }
}
