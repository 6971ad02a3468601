/*
 * Binds the stats of scroll, essence and paper items, and the damage of some spell projectiles, to
 * configuration entries so they follow setting changes while the game runs. Each method takes one
 * item data or projectile, writes the entries' current values into its fields, and subscribes a
 * lambda to each entry's SettingChanged event that rewrites the same field whenever that entry
 * changes. The lambdas capture the object they were given, and for heal and wisp scrolls a newly
 * created status effect, so those objects receive every later update. Nothing here removes a
 * subscription, so every call adds handlers that stay attached to the entries.
 */
using MagicRevamp.SE;
using UnityEngine;
using static MagicRevamp.Functions.ConfigSetup;

namespace MagicRevamp.Functions;

/// <summary>
/// Static helpers with no state of their own; all shared state lives in the configuration entries
/// and the objects passed in. Unqualified entries such as _fireScroll1Dmg resolve through the
/// static import of ConfigSetup, while the three stack-size entries are reached through Plugin.
/// </summary>
public static class StatsSetup {
    /// <summary>
    /// Gives the tier-1 fire scroll the common scroll stack size and its configured fire damage.
    /// Every scroll method in this class starts with the same stack-size pair, so one change to the
    /// scrolls stack entry reaches every scroll item registered so far.
    /// </summary>
    public static void FireScroll1(ItemDrop.ItemData item) {
        // The handler captures item and writes through item.m_shared, so when the entry changes
        // from, say, 20 to 50, this item's shared data gets m_maxStackSize 50 without any further
        // call. Calling this method twice for one item adds a second handler that writes the same
        // value.
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        // The handler only fires on later changes, so the current value must be applied once here
        // or the item would keep its old stack size until the setting is edited.
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // Only the fire component of m_damages is set; other damage types on the item keep
        // whatever values they already had.
        _fireScroll1Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll1Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll1Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 fire scroll, reading the tier-2 fire damage entry instead.
    /// </summary>
    public static void FireScroll2(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _fireScroll2Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll2Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll2Dmg.Value;
    }

    /// <summary>
    /// Same shape as the other fire scrolls, reading the tier-3 fire damage entry.
    /// </summary>
    public static void FireScroll3(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _fireScroll3Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll3Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll3Dmg.Value;
    }

    /// <summary>
    /// Same shape as the other fire scrolls, reading the tier-4 fire damage entry.
    /// </summary>
    public static void FireScroll4(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _fireScroll4Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll4Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll4Dmg.Value;
    }

    /// <summary>
    /// Same shape as the other fire scrolls, reading the tier-5 fire damage entry.
    /// </summary>
    public static void FireScroll5(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _fireScroll5Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll5Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll5Dmg.Value;
    }

    /// <summary>
    /// Same shape as the other fire scrolls, reading the tier-6 fire damage entry.
    /// </summary>
    public static void FireScroll6(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _fireScroll6Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _fireScroll6Dmg.Value; };
        item.m_shared.m_damages.m_fire = _fireScroll6Dmg.Value;
    }

    /// <summary>
    /// Builds a new HealSpell status effect for the tier-1 heal scroll, sets its health over time,
    /// duration and interval from three entries, and attaches it as the item's attack status
    /// effect. Each call creates a separate instance, so the handlers registered here update only
    /// the instance made by this call.
    /// </summary>
    public static void HealScroll1(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // CreateInstance is used because a ScriptableObject is created through Unity rather than
        // with new.
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        // The fixed name gives each heal tier's effect its own identifier; the six heal methods
        // differ only in this string and in which three entries they read.
        statusEffect.name = "BMR_HealScroll1_SE";
        // The effect reuses the scroll's own icon, taken from the item at the time of this call.
        statusEffect.m_icon = item.GetIcon();
        // This handler captures statusEffect, not item, so it keeps writing to the effect object
        // made here even if the item's attack status effect is replaced later.
        _healScroll1HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll1HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll1HealthOverTime.Value);
        // A duration change writes two places: it passes the value to SetDuration and also copies
        // it into m_ttl, so the effect's time to live and the value held by HealSpell stay equal.
        _healScroll1Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll1Duration.Value);
            statusEffect.m_ttl = _healScroll1Duration.Value;
        };
        // Initial duration goes through the same two writes as the handler, keeping both values in
        // step from the start.
        statusEffect.SetDuration(_healScroll1Duration.Value);
        statusEffect.m_ttl = _healScroll1Duration.Value;
        // The interval is handed to HealSpell as is; how it is used in timing is decided inside
        // HealSpell.
        _healScroll1Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll1Interval.Value); };
        statusEffect.SetInterval(_healScroll1Interval.Value);
        // The effect is attached last, after all of its values are set, so the item never points
        // at an effect still holding defaults.
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Same as the tier-1 heal scroll, with its own effect name and the three tier-2 heal entries.
    /// </summary>
    public static void HealScroll2(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        statusEffect.name = "BMR_HealScroll2_SE";
        statusEffect.m_icon = item.GetIcon();
        _healScroll2HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll2HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll2HealthOverTime.Value);
        _healScroll2Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll2Duration.Value);
            statusEffect.m_ttl = _healScroll2Duration.Value;
        };
        statusEffect.SetDuration(_healScroll2Duration.Value);
        statusEffect.m_ttl = _healScroll2Duration.Value;
        _healScroll2Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll2Interval.Value); };
        statusEffect.SetInterval(_healScroll2Interval.Value);
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Same as the tier-1 heal scroll, with its own effect name and the three tier-3 heal entries.
    /// </summary>
    public static void HealScroll3(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        statusEffect.name = "BMR_HealScroll3_SE";
        statusEffect.m_icon = item.GetIcon();
        _healScroll3HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll3HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll3HealthOverTime.Value);
        _healScroll3Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll3Duration.Value);
            statusEffect.m_ttl = _healScroll3Duration.Value;
        };
        statusEffect.SetDuration(_healScroll3Duration.Value);
        statusEffect.m_ttl = _healScroll3Duration.Value;
        _healScroll3Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll3Interval.Value); };
        statusEffect.SetInterval(_healScroll3Interval.Value);
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Same as the tier-1 heal scroll, with its own effect name and the three tier-4 heal entries.
    /// </summary>
    public static void HealScroll4(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        statusEffect.name = "BMR_HealScroll4_SE";
        statusEffect.m_icon = item.GetIcon();
        _healScroll4HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll4HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll4HealthOverTime.Value);
        _healScroll4Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll4Duration.Value);
            statusEffect.m_ttl = _healScroll4Duration.Value;
        };
        statusEffect.SetDuration(_healScroll4Duration.Value);
        statusEffect.m_ttl = _healScroll4Duration.Value;
        _healScroll4Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll4Interval.Value); };
        statusEffect.SetInterval(_healScroll4Interval.Value);
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Same as the tier-1 heal scroll, with its own effect name and the three tier-5 heal entries.
    /// </summary>
    public static void HealScroll5(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        statusEffect.name = "BMR_HealScroll5_SE";
        statusEffect.m_icon = item.GetIcon();
        _healScroll5HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll5HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll5HealthOverTime.Value);
        _healScroll5Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll5Duration.Value);
            statusEffect.m_ttl = _healScroll5Duration.Value;
        };
        statusEffect.SetDuration(_healScroll5Duration.Value);
        statusEffect.m_ttl = _healScroll5Duration.Value;
        _healScroll5Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll5Interval.Value); };
        statusEffect.SetInterval(_healScroll5Interval.Value);
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Same as the tier-1 heal scroll, with its own effect name and the three tier-6 heal entries.
    /// </summary>
    public static void HealScroll6(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        var statusEffect = ScriptableObject.CreateInstance<HealSpell>();
        statusEffect.name = "BMR_HealScroll6_SE";
        statusEffect.m_icon = item.GetIcon();
        _healScroll6HealthOverTime.SettingChanged += (a, c) => { statusEffect.SetHealthOverTime(_healScroll6HealthOverTime.Value); };
        statusEffect.SetHealthOverTime(_healScroll6HealthOverTime.Value);
        _healScroll6Duration.SettingChanged += (a, c) => {
            statusEffect.SetDuration(_healScroll6Duration.Value);
            statusEffect.m_ttl = _healScroll6Duration.Value;
        };
        statusEffect.SetDuration(_healScroll6Duration.Value);
        statusEffect.m_ttl = _healScroll6Duration.Value;
        _healScroll6Interval.SettingChanged += (a, c) => { statusEffect.SetInterval(_healScroll6Interval.Value); };
        statusEffect.SetInterval(_healScroll6Interval.Value);
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Gives the tier-1 ice scroll the common stack size and binds only the frost component of its
    /// damage to the tier-1 ice entry.
    /// </summary>
    public static void IceScroll1(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // Frost is the one damage type written; any other damage already on the item stays
        // untouched.
        _iceScroll1Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll1Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll1Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 ice scroll, reading the tier-2 ice damage entry.
    /// </summary>
    public static void IceScroll2(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _iceScroll2Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll2Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll2Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 ice scroll, reading the tier-3 ice damage entry.
    /// </summary>
    public static void IceScroll3(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _iceScroll3Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll3Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll3Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 ice scroll, reading the tier-4 ice damage entry.
    /// </summary>
    public static void IceScroll4(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _iceScroll4Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll4Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll4Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 ice scroll, reading the tier-5 ice damage entry.
    /// </summary>
    public static void IceScroll5(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _iceScroll5Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll5Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll5Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 ice scroll, reading the tier-6 ice damage entry.
    /// </summary>
    public static void IceScroll6(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _iceScroll6Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _iceScroll6Dmg.Value; };
        item.m_shared.m_damages.m_frost = _iceScroll6Dmg.Value;
    }

    /// <summary>
    /// Gives the tier-1 lightning scroll the common stack size and binds only the lightning
    /// component of its damage to the tier-1 lightning entry.
    /// </summary>
    public static void LightningScroll1(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll1Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll1Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll1Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 lightning scroll, reading the tier-2 lightning damage entry.
    /// </summary>
    public static void LightningScroll2(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll2Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll2Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll2Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 lightning scroll, reading the tier-3 lightning damage entry.
    /// </summary>
    public static void LightningScroll3(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll3Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll3Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll3Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 lightning scroll, reading the tier-4 lightning damage entry.
    /// </summary>
    public static void LightningScroll4(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll4Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll4Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll4Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 lightning scroll, reading the tier-5 lightning damage entry.
    /// </summary>
    public static void LightningScroll5(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll5Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll5Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll5Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 lightning scroll, reading the tier-6 lightning damage entry.
    /// </summary>
    public static void LightningScroll6(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningScroll6Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningScroll6Dmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningScroll6Dmg.Value;
    }

    /// <summary>
    /// Gives the tier-1 poison scroll the common stack size and binds only the poison component of
    /// its damage to the tier-1 poison entry.
    /// </summary>
    public static void PoisonScroll1(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll1Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll1Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll1Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 poison scroll, reading the tier-2 poison damage entry.
    /// </summary>
    public static void PoisonScroll2(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll2Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll2Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll2Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 poison scroll, reading the tier-3 poison damage entry.
    /// </summary>
    public static void PoisonScroll3(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll3Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll3Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll3Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 poison scroll, reading the tier-4 poison damage entry.
    /// </summary>
    public static void PoisonScroll4(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll4Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll4Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll4Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 poison scroll, reading the tier-5 poison damage entry.
    /// </summary>
    public static void PoisonScroll5(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll5Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll5Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll5Dmg.Value;
    }

    /// <summary>
    /// Same shape as the tier-1 poison scroll, reading the tier-6 poison damage entry.
    /// </summary>
    public static void PoisonScroll6(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _poisonScroll6Dmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonScroll6Dmg.Value; };
        item.m_shared.m_damages.m_poison = _poisonScroll6Dmg.Value;
    }

    /// <summary>
    /// Binds four damage types on the frost spike scroll item (pierce, chop, pickaxe and frost) to
    /// four separate entries, each with its own handler, so changing one entry rewrites only its
    /// own field.
    /// </summary>
    public static void FrostSpike(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // Each pair subscribes first and then applies the current value; the four pairs are
        // independent, so their order does not affect the result.
        _frostSpikePierceDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_pierce = _frostSpikePierceDmg.Value; };
        item.m_shared.m_damages.m_pierce = _frostSpikePierceDmg.Value;
        _frostSpikeChopDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_chop = _frostSpikeChopDmg.Value; };
        item.m_shared.m_damages.m_chop = _frostSpikeChopDmg.Value;
        _frostSpikePickaxeDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_pickaxe = _frostSpikePickaxeDmg.Value; };
        item.m_shared.m_damages.m_pickaxe = _frostSpikePickaxeDmg.Value;
        _frostSpikeFrostDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_frost = _frostSpikeFrostDmg.Value; };
        item.m_shared.m_damages.m_frost = _frostSpikeFrostDmg.Value;
    }

    /// <summary>
    /// Projectile overload of the frost spike setup: reads the same four entries as the item
    /// overload but writes into projectile.m_damage. After both overloads have run, one entry
    /// change fires both handlers, so the item and the projectile hold the same number, for example
    /// pierce 30 in both.
    /// </summary>
    public static void FrostSpike(Projectile projectile) {
        // The handler captures this projectile instance, so only the projectile object passed here
        // is updated on later changes.
        _frostSpikePierceDmg.SettingChanged += (a, c) => { projectile.m_damage.m_pierce = _frostSpikePierceDmg.Value; };
        projectile.m_damage.m_pierce = _frostSpikePierceDmg.Value;
        _frostSpikeChopDmg.SettingChanged += (a, c) => { projectile.m_damage.m_chop = _frostSpikeChopDmg.Value; };
        projectile.m_damage.m_chop = _frostSpikeChopDmg.Value;
        _frostSpikePickaxeDmg.SettingChanged += (a, c) => { projectile.m_damage.m_pickaxe = _frostSpikePickaxeDmg.Value; };
        projectile.m_damage.m_pickaxe = _frostSpikePickaxeDmg.Value;
        _frostSpikeFrostDmg.SettingChanged += (a, c) => { projectile.m_damage.m_frost = _frostSpikeFrostDmg.Value; };
        projectile.m_damage.m_frost = _frostSpikeFrostDmg.Value;
    }

    /// <summary>
    /// Binds the lightning storm scroll item's pierce, chop, pickaxe and lightning damage to their
    /// own entries, following the same subscribe-then-apply pattern as the frost spike item.
    /// </summary>
    public static void LightningStorm(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _lightningStormPierceDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_pierce = _lightningStormPierceDmg.Value; };
        item.m_shared.m_damages.m_pierce = _lightningStormPierceDmg.Value;
        _lightningStormChopDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_chop = _lightningStormChopDmg.Value; };
        item.m_shared.m_damages.m_chop = _lightningStormChopDmg.Value;
        _lightningStormPickaxeDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_pickaxe = _lightningStormPickaxeDmg.Value; };
        item.m_shared.m_damages.m_pickaxe = _lightningStormPickaxeDmg.Value;
        _lightningStormLightningDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_lightning = _lightningStormLightningDmg.Value; };
        item.m_shared.m_damages.m_lightning = _lightningStormLightningDmg.Value;
    }

    /// <summary>
    /// Projectile overload of the lightning storm setup, sharing its four entries with the item
    /// overload so both objects follow the same values.
    /// </summary>
    public static void LightningStorm(Projectile projectile) {
        _lightningStormPierceDmg.SettingChanged += (a, c) => { projectile.m_damage.m_pierce = _lightningStormPierceDmg.Value; };
        projectile.m_damage.m_pierce = _lightningStormPierceDmg.Value;
        _lightningStormChopDmg.SettingChanged += (a, c) => { projectile.m_damage.m_chop = _lightningStormChopDmg.Value; };
        projectile.m_damage.m_chop = _lightningStormChopDmg.Value;
        _lightningStormPickaxeDmg.SettingChanged += (a, c) => { projectile.m_damage.m_pickaxe = _lightningStormPickaxeDmg.Value; };
        projectile.m_damage.m_pickaxe = _lightningStormPickaxeDmg.Value;
        _lightningStormLightningDmg.SettingChanged += (a, c) => { projectile.m_damage.m_lightning = _lightningStormLightningDmg.Value; };
        projectile.m_damage.m_lightning = _lightningStormLightningDmg.Value;
    }

    /// <summary>
    /// Binds the meteor scroll item's blunt, chop, pickaxe and fire damage to their own entries;
    /// blunt takes the place of the pierce used by frost spike and lightning storm.
    /// </summary>
    public static void Meteor(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        _meteorBluntDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_blunt = _meteorBluntDmg.Value; };
        item.m_shared.m_damages.m_blunt = _meteorBluntDmg.Value;
        _meteorChopDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_chop = _meteorChopDmg.Value; };
        item.m_shared.m_damages.m_chop = _meteorChopDmg.Value;
        _meteorPickaxeDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_pickaxe = _meteorPickaxeDmg.Value; };
        item.m_shared.m_damages.m_pickaxe = _meteorPickaxeDmg.Value;
        _meteorFireDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_fire = _meteorFireDmg.Value; };
        item.m_shared.m_damages.m_fire = _meteorFireDmg.Value;
    }

    /// <summary>
    /// Projectile overload of the meteor setup, writing the same four meteor entries into
    /// projectile.m_damage.
    /// </summary>
    public static void Meteor(Projectile projectile) {
        _meteorBluntDmg.SettingChanged += (a, c) => { projectile.m_damage.m_blunt = _meteorBluntDmg.Value; };
        projectile.m_damage.m_blunt = _meteorBluntDmg.Value;
        _meteorChopDmg.SettingChanged += (a, c) => { projectile.m_damage.m_chop = _meteorChopDmg.Value; };
        projectile.m_damage.m_chop = _meteorChopDmg.Value;
        _meteorPickaxeDmg.SettingChanged += (a, c) => { projectile.m_damage.m_pickaxe = _meteorPickaxeDmg.Value; };
        projectile.m_damage.m_pickaxe = _meteorPickaxeDmg.Value;
        _meteorFireDmg.SettingChanged += (a, c) => { projectile.m_damage.m_fire = _meteorFireDmg.Value; };
        projectile.m_damage.m_fire = _meteorFireDmg.Value;
    }

    /// <summary>
    /// Binds the poison mist scroll item's damage to two entries: one for the m_damage field and
    /// one for poison.
    /// </summary>
    public static void PoisonMist(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // m_damage is a separate field of the damage set from the typed ones like m_poison; this
        // entry drives only that field.
        _poisonMistDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_damage = _poisonMistDmg.Value; };
        item.m_shared.m_damages.m_damage = _poisonMistDmg.Value;
        // The poison entry is independent of the plain damage entry, so setting one to zero leaves
        // the other unchanged.
        _poisonMistPoisonDmg.SettingChanged += (a, c) => { item.m_shared.m_damages.m_poison = _poisonMistPoisonDmg.Value; };

        item.m_shared.m_damages.m_poison = _poisonMistPoisonDmg.Value;
    }

    /// <summary>
    /// Projectile overload of the poison mist setup, writing the same two entries into
    /// projectile.m_damage so it stays equal to the item's values.
    /// </summary>
    public static void PoisonMist(Projectile projectile) {
        _poisonMistDmg.SettingChanged += (a, c) => { projectile.m_damage.m_damage = _poisonMistDmg.Value; };

        projectile.m_damage.m_damage = _poisonMistDmg.Value;
        _poisonMistPoisonDmg.SettingChanged += (a, c) => { projectile.m_damage.m_poison = _poisonMistPoisonDmg.Value; };
        projectile.m_damage.m_poison = _poisonMistPoisonDmg.Value;
    }

    /// <summary>
    /// Gives the fire wisp scroll the common stack size and attaches a new FireWisp status effect
    /// whose time to live follows the wisp duration entry.
    /// </summary>
    public static void FireWisp(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
        // The type is fully qualified because this class also has a method named FireWisp; the
        // short name would resolve to that method rather than to the status effect type.
        var statusEffect = ScriptableObject.CreateInstance<MagicRevamp.SE.FireWisp>();
        statusEffect.m_icon = item.GetIcon();
        // Duration is written only to m_ttl here; unlike the heal effects there is no separate
        // SetDuration call.
        _fireWispDuration.SettingChanged += (a, c) => { statusEffect.m_ttl = _fireWispDuration.Value; };
        statusEffect.m_ttl = _fireWispDuration.Value;
        // As with the heal scrolls, the effect is attached after its icon and duration are set,
        // and later duration changes reach it through the captured statusEffect.
        item.m_shared.m_attackStatusEffect = statusEffect;
    }

    /// <summary>
    /// Stack-size binding alone for scroll items that need no damage or effect setup; it repeats
    /// the first two lines of every scroll method above, so calling it as well for an item those
    /// methods already handled would add a second identical handler.
    /// </summary>
    public static void SetScrollsMaxStackSize(ItemDrop.ItemData item) {
        Plugin._scrollsStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._scrollsStackSize.Value;
    }

    /// <summary>
    /// Same binding for essence items, but driven by the separate essences stack entry, so essence
    /// and scroll stack sizes can be set apart.
    /// </summary>
    public static void SetEssencesMaxStackSize(ItemDrop.ItemData item) {
        Plugin._essencesStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._essencesStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._essencesStackSize.Value;
    }

    /// <summary>
    /// Same binding for paper items, driven by its own paper stack entry.
    /// </summary>
    public static void SetPaperMaxStackSize(ItemDrop.ItemData item) {
        Plugin._paperStackSize.SettingChanged += (a, c) => { item.m_shared.m_maxStackSize = Plugin._paperStackSize.Value; };
        item.m_shared.m_maxStackSize = Plugin._paperStackSize.Value;
    }
}
