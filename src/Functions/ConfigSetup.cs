/*
 * Binds the tunable numbers for the spell scrolls, the fire wisp and the eitr armor pieces, and
 * keeps each resulting ConfigEntry<float> in a public static field for other code to read. Init
 * calls one private helper per item family. Each helper localizes an item's name token, trims it,
 * and uses that text as the config section, then passes a key, a default and an allowed range to
 * Plugin._instance.config. The fields stay null until Init has run, and Init needs
 * Localization.instance and Plugin._instance to exist first, because every helper dereferences
 * both.
 */
using BepInEx.Configuration;

namespace MagicRevamp.Functions {
/// <summary>
/// The class is static, so its fields are shared by the whole plugin with no instance to create.
/// Any reader that touches a field's Value before Init has assigned it gets a
/// NullReferenceException, so reads belong after Init.
/// </summary>
public static class ConfigSetup {

      /// <summary>
      /// Eitr bonus entries for the four tattered pieces. TatteredSet binds each one with a default
      /// of 12 and a range of 0 to 50.
      /// </summary>
      public static ConfigEntry<float> _tatteredCapeEitr;
      public static ConfigEntry<float> _tatteredChestEitr;
      public static ConfigEntry<float> _tatteredHelmEitr;
      public static ConfigEntry<float> _tatteredLegsEitr;
      /// <summary>
      /// Eitr bonus entries for the four sorcerer's pieces. SorcerersSets binds each one with a
      /// default of 18 and a range of 0 to 50.
      /// </summary>
      public static ConfigEntry<float> _sorcerersCapeEitr;
      public static ConfigEntry<float> _sorcerersTunicEitr;
      public static ConfigEntry<float> _sorcerersHatEitr;
      public static ConfigEntry<float> _sorcerersTrousersEitr;
      /// <summary>
      /// Eitr bonus entries for the four warlock's pieces. WarlocksSets binds each one with a
      /// default of 24 and a range of 0 to 50.
      /// </summary>
      public static ConfigEntry<float> _warlocksCapeEitr;
      public static ConfigEntry<float> _warlocksVestEitr;
      public static ConfigEntry<float> _warlocksHoodEitr;
      public static ConfigEntry<float> _warlocksPantsEitr;
      /// <summary>
      /// Fire damage for scroll tiers 1 to 6. FireScroll sets defaults in steps of 22 (22, 44, 66,
      /// 88, 110, 132) and raises each maximum by 25 per tier (50 up to 175).
      /// </summary>
      public static ConfigEntry<float> _fireScroll1Dmg;
      public static ConfigEntry<float> _fireScroll2Dmg;
      public static ConfigEntry<float> _fireScroll3Dmg;
      public static ConfigEntry<float> _fireScroll4Dmg;
      public static ConfigEntry<float> _fireScroll5Dmg;
      public static ConfigEntry<float> _fireScroll6Dmg;
      /// <summary>
      /// Heal settings come in a triple per tier: amount, duration and interval. HealScroll binds
      /// the three entries of a tier under the same localized section, and only the key tells them
      /// apart.
      /// </summary>
      public static ConfigEntry<float> _healScroll1HealthOverTime;
      public static ConfigEntry<float> _healScroll1Duration;
      public static ConfigEntry<float> _healScroll1Interval;
      public static ConfigEntry<float> _healScroll2HealthOverTime;
      public static ConfigEntry<float> _healScroll2Duration;
      public static ConfigEntry<float> _healScroll2Interval;
      public static ConfigEntry<float> _healScroll3HealthOverTime;
      public static ConfigEntry<float> _healScroll3Duration;
      public static ConfigEntry<float> _healScroll3Interval;
      public static ConfigEntry<float> _healScroll4HealthOverTime;
      public static ConfigEntry<float> _healScroll4Duration;
      public static ConfigEntry<float> _healScroll4Interval;
      public static ConfigEntry<float> _healScroll5HealthOverTime;
      public static ConfigEntry<float> _healScroll5Duration;
      public static ConfigEntry<float> _healScroll5Interval;
      public static ConfigEntry<float> _healScroll6HealthOverTime;
      public static ConfigEntry<float> _healScroll6Duration;
      public static ConfigEntry<float> _healScroll6Interval;
      /// <summary>
      /// Frost damage for ice scroll tiers 1 to 6. The defaults and ranges match the fire tiers one
      /// for one.
      /// </summary>
      public static ConfigEntry<float> _iceScroll1Dmg;
      public static ConfigEntry<float> _iceScroll2Dmg;
      public static ConfigEntry<float> _iceScroll3Dmg;
      public static ConfigEntry<float> _iceScroll4Dmg;
      public static ConfigEntry<float> _iceScroll5Dmg;
      public static ConfigEntry<float> _iceScroll6Dmg;
      /// <summary>
      /// Lightning damage for tiers 1 to 6. The defaults and ranges are the same as the fire and
      /// ice tiers.
      /// </summary>
      public static ConfigEntry<float> _lightningScroll1Dmg;
      public static ConfigEntry<float> _lightningScroll2Dmg;
      public static ConfigEntry<float> _lightningScroll3Dmg;
      public static ConfigEntry<float> _lightningScroll4Dmg;
      public static ConfigEntry<float> _lightningScroll5Dmg;
      public static ConfigEntry<float> _lightningScroll6Dmg;
      /// <summary>
      /// Poison damage for tiers 1 to 6. The defaults and ranges are the same as the other
      /// elemental tiers.
      /// </summary>
      public static ConfigEntry<float> _poisonScroll1Dmg;
      public static ConfigEntry<float> _poisonScroll2Dmg;
      public static ConfigEntry<float> _poisonScroll3Dmg;
      public static ConfigEntry<float> _poisonScroll4Dmg;
      public static ConfigEntry<float> _poisonScroll5Dmg;
      public static ConfigEntry<float> _poisonScroll6Dmg;
      /// <summary>
      /// Frost spike has four damage entries, one per damage type, all bound under the frost spike
      /// section by UniqueScrolls.
      /// </summary>
      public static ConfigEntry<float> _frostSpikePierceDmg;
      public static ConfigEntry<float> _frostSpikeChopDmg;
      public static ConfigEntry<float> _frostSpikePickaxeDmg;
      public static ConfigEntry<float> _frostSpikeFrostDmg;
      /// <summary>
      /// Lightning storm has four damage entries, following the frost spike layout but with
      /// lightning as the elemental key.
      /// </summary>
      public static ConfigEntry<float> _lightningStormPierceDmg;
      public static ConfigEntry<float> _lightningStormChopDmg;
      public static ConfigEntry<float> _lightningStormPickaxeDmg;
      public static ConfigEntry<float> _lightningStormLightningDmg;
      /// <summary>
      /// Meteor has four damage entries. Blunt takes the place that pierce holds for the other two
      /// unique spells, and fire is its elemental key.
      /// </summary>
      public static ConfigEntry<float> _meteorBluntDmg;
      public static ConfigEntry<float> _meteorChopDmg;
      public static ConfigEntry<float> _meteorPickaxeDmg;
      public static ConfigEntry<float> _meteorFireDmg;
      /// <summary>
      /// Poison mist has only two entries, a true damage value and a poison damage value.
      /// </summary>
      public static ConfigEntry<float> _poisonMistDmg;
      public static ConfigEntry<float> _poisonMistPoisonDmg;
      /// <summary>
      /// The fire wisp setting is the only duration entry outside the heal scrolls, bound by
      /// FireWisp.
      /// </summary>
      public static ConfigEntry<float> _fireWispDuration;
      /// <summary>
      /// Runs each helper once, in a fixed order. The helpers share no state and each assigns only
      /// its own fields, so the order only decides the sequence in which entries are bound. Calling
      /// Init again rebinds every field through the same config call.
      /// </summary>
      public static void Init() {
            TatteredSet();
            SorcerersSets();
            WarlocksSets();
            FireScroll();
            HealScroll();
            IceScroll();
            LightningScroll();
            PoisonScroll();
            UniqueScrolls();
            FireWisp();
      }
      /// <summary>
      /// Binds one entry whose section is the localized fire wisp name.
      /// </summary>
      private static void FireWisp() {
            // The section text comes from the active localization. If the localized text changes,
            // the section string changes with it, and the entry no longer lines up with values
            // stored under the old section name.
            string fireWispName = Localization.instance.Localize("$bmr_scroll_firewisp").Trim();
            // The allowed range is 60 to 3600, and the default of 900 sits at one quarter of the
            // maximum. AcceptableValueRange lets BepInEx clamp values outside that range back
            // inside it.
            _fireWispDuration = Plugin._instance.config(fireWispName,"Duration",900f, new ConfigDescription("How long will the fire wisp will light your way.",new AcceptableValueRange<float>(60,3600)));
      }

      /// <summary>
      /// Binds six tiers with the same key, "Fire Damage". Each tier gets its own section from its
      /// localized name, so the shared key does not collide.
      /// </summary>
      private static void FireScroll() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_fire1").Trim();
            // Tier 1 defaults to 22 within 1 to 50. The minimum of 1 keeps every tier from being
            // set to zero damage.
            _fireScroll1Dmg = Plugin._instance.config(scroll1Name,"Fire Damage",22f,new ConfigDescription("Tier 1 fire spell base fire damage.",new AcceptableValueRange<float>(1,50)));
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_fire2").Trim();
            _fireScroll2Dmg = Plugin._instance.config(scroll2Name,"Fire Damage",44f,new ConfigDescription("Tier 2 fire spell base fire damage.",new AcceptableValueRange<float>(1,75)));
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_fire3").Trim();
            // Tier 3 is the only fire tier given a ConfigurationManagerAttributes object, with
            // ShowRangeAsPercent set to false. The other tiers pass only the range. The ice,
            // lightning and poison tier 3 entries repeat this pattern.
            _fireScroll3Dmg = Plugin._instance.config(scroll3Name,"Fire Damage",66f,new ConfigDescription("Tier 3 fire spell base fire damage.",new AcceptableValueRange<float>(1,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_fire4").Trim();
            _fireScroll4Dmg = Plugin._instance.config(scroll4Name,"Fire Damage",88f,new ConfigDescription("Tier 4 fire spell base fire damage.",new AcceptableValueRange<float>(1,125)));
            string scroll5Name = Localization.instance.Localize("$bmr_scroll_fire5").Trim();
            _fireScroll5Dmg = Plugin._instance.config(scroll5Name,"Fire Damage",110f,new ConfigDescription("Tier 5 fire spell base fire damage",new AcceptableValueRange<float>(1,150)));
            string scroll6Name = Localization.instance.Localize("$bmr_scroll_fire6").Trim();
            // Tier 6 caps at 175, which follows the rule of 50 plus 25 for each tier above the
            // first (50 + 5 × 25).
            _fireScroll6Dmg = Plugin._instance.config(scroll6Name,"Fire Damage",132f,new ConfigDescription("Tier 6 fire spell base fire damage.",new AcceptableValueRange<float>(1,175)));
      }

      /// <summary>
      /// For each of six tiers, localizes the section name once and binds three entries under it.
      /// Only the health amount scales with the tier; duration and interval use the same default
      /// and range at every tier.
      /// </summary>
      private static void HealScroll() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_heal1").Trim();
            // The health default is 100 times the tier, and the maximum is that default plus 50.
            // For example, tier 1 is 100 within 1 to 150, and tier 6 is 600 within 1 to 650.
            _healScroll1HealthOverTime = Plugin._instance.config(scroll1Name,"Health Over Time",100f,new ConfigDescription("Tier 1 heal spell heal over time.",new AcceptableValueRange<float>(1,150)));
            // Duration defaults to 4 within 1 to 60.
            _healScroll1Duration = Plugin._instance.config(scroll1Name,"Heal Duration",4f,new ConfigDescription("Tier 1 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            // Interval defaults to 0.5 within 0.1 to 5, so it is the only heal setting allowed
            // below 1. With the defaults, the duration spans eight intervals (4 / 0.5).
            _healScroll1Interval = Plugin._instance.config(scroll1Name,"Heal Interval",.5f,new ConfigDescription("Tier 1 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_heal2").Trim();
            _healScroll2HealthOverTime = Plugin._instance.config(scroll2Name,"Health Over Time",200f,new ConfigDescription("Tier 2 heal spell heal over time.",new AcceptableValueRange<float>(1,250)));
            _healScroll2Duration = Plugin._instance.config(scroll2Name,"Heal Duration",4f,new ConfigDescription("Tier 2 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            _healScroll2Interval = Plugin._instance.config(scroll2Name,"Heal Interval",.5f,new ConfigDescription("Tier 2 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_heal3").Trim();
            _healScroll3HealthOverTime = Plugin._instance.config(scroll3Name,"Health Over Time",300f,new ConfigDescription("Tier 3 heal spell health over time.",new AcceptableValueRange<float>(1,350)));
            _healScroll3Duration = Plugin._instance.config(scroll3Name,"Heal Duration",4f,new ConfigDescription("Tier 3 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            _healScroll3Interval = Plugin._instance.config(scroll3Name,"Heal Interval",.5f,new ConfigDescription("Tier 3 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_heal4").Trim();
            _healScroll4HealthOverTime = Plugin._instance.config(scroll4Name,"Health Over Time",400f,new ConfigDescription("Tier 4 heal spell health over time.",new AcceptableValueRange<float>(1,450)));
            _healScroll4Duration = Plugin._instance.config(scroll4Name,"Heal Duration",4f,new ConfigDescription("Tier 4 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            _healScroll4Interval = Plugin._instance.config(scroll4Name,"Heal Interval",.5f,new ConfigDescription("Tier 4 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
            string scroll5Name = Localization.instance.Localize("$bmr_scroll_heal5").Trim();
            _healScroll5HealthOverTime = Plugin._instance.config(scroll5Name,"Health Over Time",500f,new ConfigDescription("Tier 5 heal spell health over time.",new AcceptableValueRange<float>(1,550)));
            _healScroll5Duration = Plugin._instance.config(scroll5Name,"Heal Duration",4f,new ConfigDescription("Tier 5 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            _healScroll5Interval = Plugin._instance.config(scroll5Name,"Heal Interval",.5f,new ConfigDescription("Tier 5 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
            string scroll6Name = Localization.instance.Localize("$bmr_scroll_heal6").Trim();
            // Tier 6 ends the heal tiers at 600 health within 1 to 650, while duration and
            // interval keep the same defaults as tier 1.
            _healScroll6HealthOverTime = Plugin._instance.config(scroll6Name,"Health Over Time",600f,new ConfigDescription("Tier 6 heal spell heal over time.",new AcceptableValueRange<float>(1,650)));
            _healScroll6Duration = Plugin._instance.config(scroll6Name,"Heal Duration",4f,new ConfigDescription("Tier 6 heal spell heal duration.",new AcceptableValueRange<float>(1,60)));
            _healScroll6Interval = Plugin._instance.config(scroll6Name,"Heal Interval",.5f,new ConfigDescription("Tier 6 heal spell heal interval.",new AcceptableValueRange<float>(.1f,5)));
      }

      /// <summary>
      /// Binds six frost damage entries with the same defaults, ranges and tier 3 attribute as
      /// FireScroll. Only the name tokens and the key differ.
      /// </summary>
      private static void IceScroll() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_ice1").Trim();
            _iceScroll1Dmg = Plugin._instance.config(scroll1Name,"Frost Damage",22f,new ConfigDescription("Tier 1 ice spell frost damage.",new AcceptableValueRange<float>(1,50)));
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_ice2").Trim();
            _iceScroll2Dmg = Plugin._instance.config(scroll2Name,"Frost Damage",44f,new ConfigDescription("Tier 2 ice spell frost damage.",new AcceptableValueRange<float>(1,75)));
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_ice3").Trim();
            _iceScroll3Dmg = Plugin._instance.config(scroll3Name,"Frost Damage",66f,new ConfigDescription("Tier 3 ice spell frost damage.",new AcceptableValueRange<float>(1,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_ice4").Trim();
            _iceScroll4Dmg = Plugin._instance.config(scroll4Name,"Frost Damage",88f,new ConfigDescription("Tier 4 ice spell frost damage.",new AcceptableValueRange<float>(1,125)));
            string scroll5Name = Localization.instance.Localize("$bmr_scroll_ice5").Trim();
            _iceScroll5Dmg = Plugin._instance.config(scroll5Name,"Frost Damage",110f,new ConfigDescription("Tier 5 ice spell frost damage.",new AcceptableValueRange<float>(1,150)));
            string scroll6Name = Localization.instance.Localize("$bmr_scroll_ice6").Trim();
            _iceScroll6Dmg = Plugin._instance.config(scroll6Name,"Frost Damage",132f,new ConfigDescription("Tier 6 ice spell frost damage.",new AcceptableValueRange<float>(1,175)));
      }

      /// <summary>
      /// Binds six lightning damage entries with the same layout as FireScroll and IceScroll.
      /// </summary>
      private static void LightningScroll() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_lightning1").Trim();
            _lightningScroll1Dmg = Plugin._instance.config(scroll1Name,"Lightning Damage",22f,new ConfigDescription("Tier 1 lightning spell lightning damage.",new AcceptableValueRange<float>(1,50)));
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_lightning2").Trim();
            _lightningScroll2Dmg = Plugin._instance.config(scroll2Name,"Lightning Damage",44f,new ConfigDescription("Tier 2 lightning spell lightning damage.",new AcceptableValueRange<float>(1,75)));
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_lightning3").Trim();
            _lightningScroll3Dmg = Plugin._instance.config(scroll3Name,"Lightning Damage",66f,new ConfigDescription("Tier 3 lightning spell lightning damage.",new AcceptableValueRange<float>(1,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_lightning4").Trim();
            _lightningScroll4Dmg = Plugin._instance.config(scroll4Name,"Lightning Damage",88f,new ConfigDescription("Tier 4 lightning spell lightning damage.",new AcceptableValueRange<float>(1,125)));
            string scroll5Name = Localization.instance.Localize("$bmr_scroll_lightning5").Trim();
            _lightningScroll5Dmg = Plugin._instance.config(scroll5Name,"Lightning Damage",110f,new ConfigDescription("Tier 5 lightning spell lightning damage.",new AcceptableValueRange<float>(1,150)));
            string scroll6Name = Localization.instance.Localize("$bmr_scroll_lightning6").Trim();
            _lightningScroll6Dmg = Plugin._instance.config(scroll6Name,"Lightning Damage",132f,new ConfigDescription("Tier 6 lightning spell lightning damage.",new AcceptableValueRange<float>(1,175)));
      }

      /// <summary>
      /// Binds six poison damage entries with the same layout as the other elemental tier helpers.
      /// </summary>
      private static void PoisonScroll() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_poison1").Trim();
            _poisonScroll1Dmg = Plugin._instance.config(scroll1Name,"Poison Damage",22f,new ConfigDescription("Tier 1 poison spell poison damage.",new AcceptableValueRange<float>(1,50)));
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_poison2").Trim();
            _poisonScroll2Dmg = Plugin._instance.config(scroll2Name,"Poison Damage",44f,new ConfigDescription("Tier 2 poison spell poison damage.",new AcceptableValueRange<float>(1,75)));
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_poison3").Trim();
            _poisonScroll3Dmg = Plugin._instance.config(scroll3Name,"Poison Damage",66f,new ConfigDescription("Tier 3 poison spell poison damage.",new AcceptableValueRange<float>(1,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_poison4").Trim();
            _poisonScroll4Dmg = Plugin._instance.config(scroll4Name,"Poison Damage",88f,new ConfigDescription("Tier 4 poison spell poison damage.",new AcceptableValueRange<float>(1,125)));
            string scroll5Name = Localization.instance.Localize("$bmr_scroll_poison5").Trim();
            _poisonScroll5Dmg = Plugin._instance.config(scroll5Name,"Poison Damage",110f,new ConfigDescription("Tier 5 poison spell poison damage.",new AcceptableValueRange<float>(1,150)));
            string scroll6Name = Localization.instance.Localize("$bmr_scroll_poison6").Trim();
            _poisonScroll6Dmg = Plugin._instance.config(scroll6Name,"Poison Damage",132f,new ConfigDescription("Tier 6 poison spell poison damage.",new AcceptableValueRange<float>(1,175)));
      }

      /// <summary>
      /// Binds four unique spells, each under its own localized section. Unlike the tier helpers,
      /// every range here starts at 0, so any damage type can be switched off by setting it to
      /// zero.
      /// </summary>
      private static void UniqueScrolls() {
            string scroll1Name = Localization.instance.Localize("$bmr_scroll_frostspike").Trim();
            // Physical and tool damage types share a range of 0 to 100 and carry
            // ShowRangeAsPercent = false. Pierce defaults to 40, and chop and pickaxe default to
            // 50.
            _frostSpikePierceDmg = Plugin._instance.config(scroll1Name,"Pierce Damage",40f,new ConfigDescription("Frost spike spell pierce damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _frostSpikeChopDmg = Plugin._instance.config(scroll1Name,"Chop Damage",50f,new ConfigDescription("Frost spike spell chop damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _frostSpikePickaxeDmg = Plugin._instance.config(scroll1Name,"Pickaxe Damage",50f,new ConfigDescription("Frost spike spell pickaxe damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            // The elemental damage gets a wider range, 0 to 200, with a default of 120, and passes
            // no attributes object.
            _frostSpikeFrostDmg = Plugin._instance.config(scroll1Name,"Frost Damage",120f,new ConfigDescription("Frost spike spell frost damage.",new AcceptableValueRange<float>(0,200)));

            // Lightning storm uses the same keys, defaults and ranges as frost spike, except that
            // its elemental key is "Lightning Damage".
            string scroll2Name = Localization.instance.Localize("$bmr_scroll_lightningstorm").Trim();
            _lightningStormPierceDmg = Plugin._instance.config(scroll2Name,"Pierce Damage",40f,new ConfigDescription("Lightning storm spell pierce damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _lightningStormChopDmg = Plugin._instance.config(scroll2Name,"Chop Damage",50f,new ConfigDescription("Lightning storm spell chop damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _lightningStormPickaxeDmg = Plugin._instance.config(scroll2Name,"Pickaxe Damage",50f,new ConfigDescription("Lightning storm spell pickaxe damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _lightningStormLightningDmg = Plugin._instance.config(scroll2Name,"Lightning Damage",120f,new ConfigDescription("Lightning storm spell lightning damage.",new AcceptableValueRange<float>(0,200)));

            // Meteor repeats the frost spike values, with "Blunt Damage" in place of pierce and
            // "Fire Damage" as the elemental key. Its fire entry does not clash with the fire tier
            // entries because it sits under a different section.
            string scroll3Name = Localization.instance.Localize("$bmr_scroll_meteor").Trim();
            _meteorBluntDmg = Plugin._instance.config(scroll3Name,"Blunt Damage",40f,new ConfigDescription("Meteor spell blunt damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _meteorChopDmg = Plugin._instance.config(scroll3Name,"Chop Damage",50f,new ConfigDescription("Meteor spell chop damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _meteorPickaxeDmg = Plugin._instance.config(scroll3Name,"Pickaxe Damage",50f,new ConfigDescription("Meteor spell pickaxe damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            _meteorFireDmg = Plugin._instance.config(scroll3Name,"Fire Damage",120f,new ConfigDescription("Meteor spell fire damage.",new AcceptableValueRange<float>(0,200)));

            // Poison mist binds two entries under its own section.
            string scroll4Name = Localization.instance.Localize("$bmr_scroll_poisonmist").Trim();
            // True damage defaults to 50 within 0 to 100 and uses the same percent display setting
            // as the other physical entries.
            _poisonMistDmg = Plugin._instance.config(scroll4Name,"True Damage",50f,new ConfigDescription("Poison mist spell true damage.",new AcceptableValueRange<float>(0,100),new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));
            // Poison damage gets the widest elemental range of the unique spells, 0 to 250, with a
            // default of 180.
            _poisonMistPoisonDmg = Plugin._instance.config(scroll4Name,"Poison Damage",180f,new ConfigDescription("Poison mist spell poison damage.",new AcceptableValueRange<float>(0,250)));
      }

      /// <summary>
      /// Binds one "Eitr Bonus" entry per tattered piece, each under that piece's localized name.
      /// With the defaults, the four entries add up to 48 (4 × 12).
      /// </summary>
      private static void TatteredSet() {
            string tatteredCapeName = Localization.instance.Localize("$bmr_tattered_cape").Trim();
            // Every armor entry in this class allows 0 to 50, so a single piece can be set to give
            // no eitr bonus.
            _tatteredCapeEitr = Plugin._instance.config(tatteredCapeName,"Eitr Bonus",12f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
            string tatteredChestName = Localization.instance.Localize("$bmr_tattared_chest").Trim();
            _tatteredChestEitr = Plugin._instance.config(tatteredChestName,"Eitr Bonus",12f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
            string tatteredHelmName = Localization.instance.Localize("$bmr_tattered_helm").Trim();
            _tatteredHelmEitr = Plugin._instance.config(tatteredHelmName,"Eitr Bonus",12f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
            string tatteredLegsName = Localization.instance.Localize("$bmr_tattered_legs").Trim();
            _tatteredLegsEitr = Plugin._instance.config(tatteredLegsName,"Eitr Bonus",12f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
      }
      
      /// <summary>
      /// Binds the four sorcerer's pieces the same way, with defaults of 18 that add up to 72. The
      /// binding order differs from the field order, but each field is still assigned exactly once.
      /// </summary>
      private static void SorcerersSets() {
           string SorcerersCapeName = Localization.instance.Localize("$bmr_sorcerers_cape").Trim();
           _sorcerersCapeEitr = Plugin._instance.config(SorcerersCapeName,"Eitr Bonus",18f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
           string SorcerersHatName = Localization.instance.Localize("$bmr_sorcerers_hat").Trim();
           _sorcerersHatEitr = Plugin._instance.config(SorcerersHatName,"Eitr Bonus",18f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
           string SorcerersTrousersName = Localization.instance.Localize("$bmr_sorcerers_trousers").Trim();
           _sorcerersTrousersEitr = Plugin._instance.config(SorcerersTrousersName,"Eitr Bonus",18f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
           string SorcerersTunicName = Localization.instance.Localize("$bmr_sorcerers_tunic").Trim();
           _sorcerersTunicEitr = Plugin._instance.config(SorcerersTunicName,"Eitr Bonus",18f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
      } 

      /// <summary>
      /// Binds the four warlock's pieces with defaults of 24 that add up to 96. That is the highest
      /// default of the three sets, yet it shares the same 0 to 50 range.
      /// </summary>
      private static void WarlocksSets() {
        string WarlocksCapeName = Localization.instance.Localize("$bmr_warlocks_cape").Trim();
        _warlocksCapeEitr = Plugin._instance.config(WarlocksCapeName,"Eitr Bonus",24f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
        string WarlocksHoodName = Localization.instance.Localize("$bmr_warlocks_hood").Trim();
        _warlocksHoodEitr = Plugin._instance.config(WarlocksHoodName,"Eitr Bonus",24f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
        string WarlocksPantsName = Localization.instance.Localize("$bmr_warlocks_pants").Trim();
        _warlocksPantsEitr = Plugin._instance.config(WarlocksPantsName,"Eitr Bonus",24f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
        string WarlocksVestName = Localization.instance.Localize("$bmr_warlocks_vest").Trim();
        _warlocksVestEitr = Plugin._instance.config(WarlocksVestName,"Eitr Bonus",24f, new ConfigDescription("Eitr amount given to player when equipped.", new AcceptableValueRange<float>(0f, 50f)));
      }
}
}
