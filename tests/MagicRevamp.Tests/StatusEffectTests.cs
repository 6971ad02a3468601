/*
 * Exercises the plugin's status effects in the running game: armour eitr bonuses, heal over time,
 * the fire wisp, the fall-slowing cape and floating essence. Time moves only through
 * GameFixture.Frames, so each expectation is tied to a frame count. Config values changed by a
 * test are set back afterwards, because the fixture and config are shared by the whole "game"
 * collection.
 */
using System.Linq;
using MagicRevamp.Functions;
using MagicRevamp.SE;
using UnityEngine;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class StatusEffectTests
{
    private readonly GameFixture _game;

    public StatusEffectTests(GameFixture game)
    {
        _game = game;
        // xUnit builds a new instance for each test while the fixture is shared, so each test
        // starts from a reset player.
        _game.Reset();
    }

    private float Eitr()
    {
        _game.Player.GetTotalFoodValue(out _, out _, out float eitr);
        return eitr;
    }

    private void Wear(string prefab) => _game.Player.UseItem(null, _game.Give(prefab), true);

    /// <summary>
    /// Raises the player and steps frames until y reaches 0 or 5000 frames pass, returning the most
    /// negative vertical speed; the extra frame lets the landing be processed before callers read
    /// health.
    /// </summary>
    private float Fall(float metres)
    {
        _game.Player.transform.position += Vector3.up * metres;
        float fastest = 0f;
        for (int i = 0; i < 5000 && _game.Player.transform.position.y > 0f; i++)
        {
            GameFixture.Frames(1);
            fastest = Mathf.Min(fastest, _game.Player.GetVelocity().y);
        }
        GameFixture.Frames(1);
        return fastest;
    }

    private void Cast(string scroll)
    {
        // The scroll only needs to be in the inventory; the equipped staff's attack is expected to
        // start a frame later.
        _game.Give(scroll);
        _game.Player.UseItem(null, _game.Give("BMR_WoodenStaff"), true);
        GameFixture.Frames(1);
        Assert.True(_game.Player.StartAttack(null, false));
    }

    [Fact]
    public void WornArmourAddsItsConfiguredEitrAndTheBonusesAddUp()
    {
        Wear("BMR_TatteredCape");
        Wear("BMR_WarlocksVest");
        // Tattered cape 12 plus vest 24; raising the vest's config to 30 changes both eitr and the
        // tooltip without re-equipping.
        Assert.Equal(12f + 24f, Eitr());
        ConfigSetup._warlocksVestEitr.Value = 30f;
        Assert.Equal(12f + 30f, Eitr());
        var vest = (AddEitr)ZNetScene.instance.GetPrefab("BMR_WarlocksVest").GetComponent<ItemDrop>().m_itemData.m_shared.m_equipStatusEffect;
        Assert.Contains("+30", vest.m_tooltip);
        ConfigSetup._warlocksVestEitr.Value = 24f;

        Wear("BMR_SorcerersCape");
        // The sorcerer's cape takes the tattered cape's place: 18 + 24, and the old cape's effect
        // is removed.
        Assert.Equal(18f + 24f, Eitr());
        Assert.False(_game.Player.GetSEMan().HaveStatusEffect("bmr_tatteredcape"));
    }

    [Fact]
    public void HealSpellHealsInTicksAndStopsAfterItsDuration()
    {
        ConfigSetup._healScroll1HealthOverTime.Value = 20f;
        try
        {
            Fall(30f);
            Assert.Equal(48f, _game.Player.GetHealth());
            Cast("BMR_HealScroll1");
            GameFixture.Frames(1);
            Assert.True(_game.Player.GetSEMan().HaveStatusEffect("BMR_HealScroll1_SE"));
            GameFixture.Frames(26);
            // Of the 20 total, a single 2.5 step is expected after 26 frames; 300 frames later the
            // effect is gone and all 20 are healed on top of 48.
            Assert.Equal(48f + 2.5f, _game.Player.GetHealth());
            GameFixture.Frames(300);
            Assert.False(_game.Player.GetSEMan().HaveStatusEffect("BMR_HealScroll1_SE"));
            Assert.Equal(48f + 20f, _game.Player.GetHealth());
        }
        finally
        {
            ConfigSetup._healScroll1HealthOverTime.Value = 100f;
        }
    }

    [Fact]
    public void FireWispFollowsThePlayerAndGoesWhenTheEffectEnds()
    {
        ConfigSetup._fireWispDuration.Value = 60f;
        try
        {
            Cast("BMR_FireWispScroll");
            GameFixture.Frames(2);
            GameObject wisp = Object.FindObjectsOfType<ZNetView>().Select(v => v.gameObject).Single(g => g.name == "bmr_firewisp(Clone)");
            _game.Player.TeleportTo(new Vector3(100f, 0f, 100f), Quaternion.identity, true);
            GameFixture.Frames(2);
            Assert.True(Vector3.Distance(wisp.transform.position, _game.Player.transform.position) < 8f);
            GameFixture.Frames(3000);
            Assert.False(_game.Player.GetSEMan().HaveStatusEffect("FireWisp"));
            // A destroyed Unity object converts to false, so this checks the wisp went away with
            // the effect.
            Assert.False(wisp);
        }
        finally
        {
            ConfigSetup._fireWispDuration.Value = 900f;
        }
    }

    [Fact]
    public void CapeSlowsAFallAndCancelsItsDamage()
    {
        // Without a cape the 30 m fall passes 10 m/s and costs 52 health; with the sorcerer's cape
        // the speed stays above -5.5 and no damage is taken.
        Assert.True(Fall(30f) < -10f);
        Assert.Equal(100f - 52f, _game.Player.GetHealth());
        _game.Player.Heal(100f);
        Wear("BMR_SorcerersCape");
        Assert.True(Fall(30f) > -5.5f);
        Assert.Equal(100f, _game.Player.GetHealth());
    }

    [Fact]
    public void DroppedEssenceFloatsAndALowOneIsLifted()
    {
        GameObject essence = Object.Instantiate(ZNetScene.instance.GetPrefab("BMR_FireEssence"), new Vector3(0f, 0.5f, 0f), Quaternion.identity);
        GameObject wood = Object.Instantiate(ZNetScene.instance.GetPrefab("Wood"), new Vector3(2f, 0.5f, 0f), Quaternion.identity);
        GameFixture.Frames(100);
        Assert.Equal(0f, wood.transform.position.y);
        Assert.True(essence.transform.position.y > 1f);

        essence.transform.position = new Vector3(0f, 0.3f, 0f);
        essence.GetComponent<Floater>().TerrainCheck();
        // TerrainCheck lifts an essence sitting too low to y = 1 and clears its velocity, while
        // ordinary wood settles on the ground.
        Assert.Equal(1f, essence.transform.position.y);
        Assert.Equal(Vector3.zero, essence.GetComponent<Rigidbody>().velocity);
        Object.Destroy(essence);
        Object.Destroy(wood);
    }
}
