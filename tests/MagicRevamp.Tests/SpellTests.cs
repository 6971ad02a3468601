/*
 * Drives the spell features in the running game: holding a staff loads a scroll as ammo, the G key
 * moves to the next kind of scroll by slot, the spell HUD and crosshair follow the loaded scroll
 * and the colour and on/off settings, a used-up scroll is replaced by another kind, and new scroll
 * objects take configured stats only in the main scene. All tests share one world, so tests set
 * back the settings they change.
 */
using MagicRevamp.Functions;
using MagicRevamp.Patches;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class SpellTests
{
    private readonly GameFixture _game;

    public SpellTests(GameFixture game)
    {
        _game = game;
        // xUnit builds a new instance for each test, so this reset runs before every test in the
        // class.
        _game.Reset();
    }

    /// <summary>
    /// Null when nothing is loaded as ammo.
    /// </summary>
    private string Ammo => _game.Player.GetAmmoItem()?.m_dropPrefab.name;

    private void HoldStaff()
    {
        _game.Player.UseItem(null, _game.Give("BMR_WoodenStaff"), true);
        GameFixture.Frames(1);
    }

    private static string PressCycle() => GameFixture.Capture(() =>
    {
        EngineLoop.Press(KeyCode.G);
        GameFixture.Frames(1);
    });

    [Fact]
    public void CycleHotkeyEquipsTheNextScrollBySlotAndWrapsRound()
    {
        // Fire is given both before and after the ice, so cycling must skip the later fire stack
        // as the same kind, then wrap from poison back to fire.
        _game.Give("BMR_FireScroll1", 10);
        _game.Give("BMR_IceScroll1", 10);
        _game.Give("BMR_FireScroll1", 95);
        _game.Give("BMR_PoisonScroll1", 3);
        HoldStaff();
        Assert.Equal("BMR_FireScroll1", Ammo);
        PressCycle();
        Assert.Equal("BMR_IceScroll1", Ammo);
        PressCycle();
        Assert.Equal("BMR_PoisonScroll1", Ammo);
        PressCycle();
        Assert.Equal("BMR_FireScroll1", Ammo);
    }

    [Fact]
    public void CycleWithOneKindOrNoScrollOnlyTellsThePlayer()
    {
        HoldStaff();
        Assert.Contains("You have no spells in your inventory.", PressCycle());
        _game.Give("BMR_IceScroll1", 10);
        GameFixture.Frames(1);
        Assert.Contains("You only have one kind of spell.", PressCycle());
        Assert.Equal("BMR_IceScroll1", Ammo);

        // With the staff put away, a press changes nothing, even though a second kind of scroll is
        // now in the inventory.
        _game.Player.UnequipItem(_game.Player.GetCurrentWeapon());
        _game.Give("BMR_FireScroll1", 10);
        PressCycle();
        Assert.Equal("BMR_IceScroll1", Ammo);
    }

    [Fact]
    public void SpellHudShowsTheEquippedScrollInTheConfiguredColours()
    {
        Plugin._spellTextColor.Value = new Color(1f, 0f, 0f, 1f);
        Plugin._spellCrosshairColor.Value = new Color(0f, 1f, 0f, 1f);
        _game.Give("BMR_FireScroll1", 10);
        ItemDrop.ItemData ice = _game.Give("BMR_IceScroll1", 7);
        HoldStaff();
        // The HUD line is a space, the stack size, a space and the localized scroll name.
        Assert.Equal(" 10 Fire Spell I", HudPatch._spellHudText.text);
        Assert.True(HudPatch._SpellHud.activeSelf && HudPatch._SpellPanel.activeSelf);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), HudPatch._spellHudText.color);
        Assert.Equal(new Color(0f, 1f, 0f, 1f), HudPatch._SpellPanel.GetComponent<Image>().color);
        Assert.Equal(new Color(0f, 1f, 0f, 1f), Hud.instance.m_crosshair.color);

        // No frame is run, so switching ammo updates the text at once.
        _game.Player.UseItem(null, ice, true);
        Assert.Equal(" 7 Ice Spell I", HudPatch._spellHudText.text);
        Plugin._spellTextColor.Value = Color.white;
        Plugin._spellCrosshairColor.Value = Color.white;
    }

    [Fact]
    public void SpellHudHidesWhenUnarmedOffOrTheMapIsOpen()
    {
        _game.Give("BMR_FireScroll1", 10);
        GameFixture.Frames(1);
        Assert.False(HudPatch._SpellHud.activeSelf);
        Assert.Equal("", HudPatch._spellHudText.text);

        HoldStaff();
        Minimap.instance.SetMapMode(Minimap.MapMode.Large);
        GameFixture.Frames(1);
        Assert.False(HudPatch._SpellPanel.activeSelf);
        Minimap.instance.SetMapMode(Minimap.MapMode.Small);

        Plugin._spellCrosshairColor.Value = new Color(0f, 0f, 1f, 1f);
        // Turning the HUD off hides both parts and leaves the crosshair white despite the blue
        // setting.
        Plugin._enableSpellHud.Value = Toggle.Off;
        GameFixture.Frames(1);
        Assert.False(HudPatch._SpellHud.activeSelf || HudPatch._SpellPanel.activeSelf);
        Assert.Equal(Color.white, Hud.instance.m_crosshair.color);
        Plugin._enableSpellHud.Value = Toggle.On;
        Plugin._spellCrosshairColor.Value = Color.white;
        GameFixture.Frames(1);
        Assert.True(HudPatch._SpellHud.activeSelf);
    }

    [Fact]
    public void MatchingScrollIsEquippedAsAmmoOnceTheLastOneIsUsed()
    {
        _game.Give("BMR_FireScroll1", 1);
        _game.Give("BMR_IceScroll1", 2);
        HoldStaff();
        Assert.Equal("BMR_FireScroll1", Ammo);
        // Casting uses up the only fire scroll; one frame later the ice scroll is loaded in its
        // place.
        Assert.True(_game.Player.StartAttack(null, false));
        GameFixture.Frames(1);
        Assert.Equal("BMR_IceScroll1", Ammo);
    }

    [Fact]
    public void DroppedItemsTakeTheConfiguredStatsInTheMainSceneOnly()
    {
        ItemDrop.ItemData.SharedData prefab = ZNetScene.instance.GetPrefab("BMR_IceScroll3").GetComponent<ItemDrop>().m_itemData.m_shared;
        // The prefab values are changed first, so the assertions show that instantiating in the
        // main scene writes the configured frost damage and stack size, while instantiating in the
        // start scene does not.
        prefab.m_damages.m_frost = 0f;
        prefab.m_maxStackSize = 1;
        try
        {
            ItemDrop dropped = Object.Instantiate(ZNetScene.instance.GetPrefab("BMR_IceScroll3")).GetComponent<ItemDrop>();
            Assert.Equal(66f, dropped.m_itemData.m_shared.m_damages.m_frost);
            Assert.Equal(Plugin._scrollsStackSize.Value, dropped.m_itemData.m_shared.m_maxStackSize);

            SceneManager.LoadScene("start");
            dropped = Object.Instantiate(ZNetScene.instance.GetPrefab("BMR_IceScroll3")).GetComponent<ItemDrop>();
            Assert.Equal(0f, dropped.m_itemData.m_shared.m_damages.m_frost);
            Assert.Equal(1, dropped.m_itemData.m_shared.m_maxStackSize);
        }
        finally
        {
            // Restores the main scene and the prefab values from the config, whatever the asserts
            // did.
            SceneManager.LoadScene("main");
            prefab.m_damages.m_frost = ConfigSetup._iceScroll3Dmg.Value;
            prefab.m_maxStackSize = Plugin._scrollsStackSize.Value;
        }
    }
}
