/*
 * Registers the mod's custom items, build pieces and effect prefabs from one embedded asset
 * bundle, and sets their recipes, drop tables, station levels and stat hooks. Init loads the
 * bundle into the shared _magicBundle field, then calls the private setup methods by category, and
 * finally declares the three build pieces. Each setup method wraps bundle prefabs in ItemManager
 * Item objects, sets crafting and drop data, and passes the prefab's ItemDrop data or Projectile
 * component to StatsSetup. Recipes name other items and the custom BMR_SpellTable station by
 * prefab-name strings, not object references, so the table can be declared after the items that
 * need it. Armor pieces get status-effect instances whose Eitr amount follows config changes while
 * the game runs.
 */
using BepInEx.Configuration;
using ItemManager;
using MagicRevamp.SE;
using UnityEngine;

namespace MagicRevamp.Functions;

/// <summary>
/// Static setup class with no instance state apart from the bundle field. Every private method
/// reads _magicBundle, so none of them may run before Init has assigned it. AddEffect is a private
/// extension method, so the fluent Prefab.AddEffect() calls work only inside this class.
/// </summary>
public static class PrefabSetups
{
    /// <summary>
    /// Holds the asset bundle that every Item, BuildPiece and RegisterPrefab call in this class
    /// reads prefabs from. The null-forgiving initializer only silences the nullable warning: the
    /// field really is null until Init runs. It is public and static, so other code can load
    /// further assets from the same bundle after Init.
    /// </summary>
    public static AssetBundle _magicBundle = null!;

    /// <summary>
    /// Entry point for all registration in this class and the only non-private method. It must run
    /// once, before the game builds its item and piece lists. Calling it twice would create a
    /// second set of Item and BuildPiece wrappers for the same prefab names. The order is bundle
    /// first, then items by category, then generic effects, then the pieces. Only the bundle step
    /// has to come first, because everything after it reads _magicBundle.
    /// </summary>
    public static void Init()
    {
        // Loads the bundle file named "magic2bundle" from the "assets" folder and caches it. If
        // the load failed, every later constructor call in this class would receive a missing
        // bundle, so nothing below can work without this step.
        _magicBundle = PrefabManager.RegisterAssetBundle("magic2bundle", "assets");

        // Weapons and crafting materials come first. Later recipes only name the essences and
        // papers as strings, so the order here does not matter for lookup. It does group related
        // registrations.
        Staves();
        Essences();

        // The four elemental schools and healing share one pattern: six tiered scrolls, then their
        // shared projectile or AOE prefabs.
        FireSpells();
        HealingSpells();
        IceSpells();
        LightningSpells();
        PoisonSpells();
        // Summon scrolls and the unique scrolls do not follow the six-tier pattern. Summons get a
        // stack-size call instead of per-scroll stats. Unique scrolls register extra spawn and
        // projectile prefabs.
        SummonSpells();
        UniqueSpells();

        // Armors also hook BepInEx config events, which is why ConfigSetup must already hold its
        // entries when Init runs.
        Armors();
        // Papers are declared after the spells that consume them. This works because requirements
        // refer to "BMR_PaperLow", "BMR_PaperHigh" and "BMR_PaperAncient" by name.
        Papers();

        // Registers visual and sound prefabs that are not tied to any single item here.
        Effects();

        // The custom crafting station every scroll and paper recipe points at by the string
        // "BMR_SpellTable". It is built at a Workbench and appears in the Crafting build category.
        PieceManager.BuildPiece spellTable = new(_magicBundle, "BMR_SpellTable");
        spellTable.Crafting.Set(PieceManager.CraftingTable.Workbench);
        spellTable.Category.Set(PieceManager.BuildPieceCategory.Crafting);
        // Building the table costs 18 Wood and 6 Resin. The trailing true is passed for each
        // requirement of each piece in Init.
        spellTable.RequiredItems.Add("Wood", 18, true);
        spellTable.RequiredItems.Add("Resin", 6, true);
        // Explicitly leaves the piece open to non-admins and keeps its config entries generated.
        spellTable.SpecialProperties = new PieceManager.SpecialProperties { AdminOnly = false, NoConfig = false };
        // Passes the piece prefab to ShaderReplacer. The armor prefabs get the same treatment, but
        // the staves, scrolls, essences and papers do not.
        ShaderReplacer.Replace(spellTable.Prefab);

        // First extension for the spell table. Its prefab comes from the same bundle and it is
        // also built from the Workbench menu.
        PieceManager.BuildPiece bookshelf = new(_magicBundle, "BMR_BookShelf");
        bookshelf.Crafting.Set(PieceManager.CraftingTable.Workbench);
        bookshelf.Category.Set(PieceManager.BuildPieceCategory.Crafting);
        // Attaches the bookshelf to BMR_SpellTable as an extension. The 5 is the maximum distance
        // from the table at which it still counts. Recipes in this class ask the table for levels
        // 1, 2 and 3, so the extensions are what let the higher-tier recipes be used.
        bookshelf.Extension.Set("BMR_SpellTable", 5);
        // The Bronze, FineWood and BronzeNails requirements put the bookshelf later in progression
        // than the plain table.
        bookshelf.RequiredItems.Add("Bronze", 8, true);
        bookshelf.RequiredItems.Add("FineWood", 16, true);
        bookshelf.RequiredItems.Add("BronzeNails", 8, true);
        bookshelf.SpecialProperties = new PieceManager.SpecialProperties { AdminOnly = false, NoConfig = false };
        ShaderReplacer.Replace(bookshelf.Prefab);

        // Second extension for the spell table, registered with the same distance of 5 as the
        // bookshelf.
        PieceManager.BuildPiece magiccrystal = new(_magicBundle, "BMR_MagicCrystal");
        magiccrystal.Crafting.Set(PieceManager.CraftingTable.Workbench);
        magiccrystal.Category.Set(PieceManager.BuildPieceCategory.Crafting);
        magiccrystal.Extension.Set("BMR_SpellTable", 5);
        // The five crystal requirements (18 Crystal, 24 Obsidian, 12 BlackMarble, 8 BlackMetal, 20
        // Eitr) are the most expensive piece cost in this class.
        magiccrystal.RequiredItems.Add("Crystal", 18, true);
        magiccrystal.RequiredItems.Add("Obsidian", 24, true);
        magiccrystal.RequiredItems.Add("BlackMarble", 12, true);
        magiccrystal.RequiredItems.Add("BlackMetal", 8, true);
        magiccrystal.RequiredItems.Add("Eitr", 20, true);
        magiccrystal.SpecialProperties = new PieceManager.SpecialProperties { AdminOnly = false, NoConfig = false };
    }

    /// <summary>
    /// Registers six special scrolls. Meteor, frost spike, lightning storm and poison mist need
    /// table level 3 and ancient paper. Fire wisp and portal need only level 1. Four of them hand
    /// both the item data and a projectile component to the matching StatsSetup overload. The other
    /// two register helper prefabs only.
    /// </summary>
    private static void UniqueSpells()
    {
        #region BMR_MeteorScroll
        // The constructor pulls the prefab named "BMR_MeteorScroll" out of the bundle. The string
        // must match the prefab name inside the bundle exactly.
        Item meteorScroll = new(_magicBundle, "BMR_MeteorScroll");
        // Minimum spell table level 3, the same as every other unique scroll in this method apart
        // from fire wisp and portal.
        meteorScroll.Crafting.Add("BMR_SpellTable", 3);
        // One craft yields 10 scrolls. Ten crafts cost 100 ancient paper, 200 fire essence, 200
        // Carapace and 200 Eitr and produce 100 scrolls. So each scroll costs one paper and two
        // essence.
        meteorScroll.CraftAmount = 10;
        meteorScroll.RequiredItems.Add("BMR_PaperAncient", 10);
        meteorScroll.RequiredItems.Add("BMR_FireEssence", 20);
        meteorScroll.RequiredItems.Add("Carapace", 20);
        meteorScroll.RequiredItems.Add("Eitr", 20);
        // Adds a Floater to the scroll prefab unless one is already present. The same call appears
        // on every scroll and essence in this class, but not on staves, armor or papers.
        meteorScroll.Prefab.AddEffect();
        // Full configurability lets the recipe and item settings of this item be overridden
        // through generated config. The same value is set on every Item in this class.
        meteorScroll.Configurable = Configurability.Full;

        // Three prefabs belong to the meteor spell. Only the one named "bmr_projectile_meteor" is
        // kept in a variable, because it is the only one whose component is configured below. The
        // others are registered just so they exist by name.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_meteorscroll_projectile");
        GameObject meteorProjectile = PrefabManager.RegisterPrefab(_magicBundle, "bmr_projectile_meteor");

        PrefabManager.RegisterPrefab(_magicBundle, "bmr_spawn_meteorscroll");

        // StatsSetup.Meteor has two overloads. The first receives the scroll's ItemData taken from
        // the prefab's ItemDrop, and the second receives the meteor's Projectile. GetComponent
        // returns null if the prefab lacks the component, so both prefabs must carry it for these
        // lines to succeed.
        StatsSetup.Meteor(meteorScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        StatsSetup.Meteor(meteorProjectile.GetComponent<Projectile>());
        #endregion BMR_MeteorScroll

        #region BMR_FrostSpikeScroll
        // Frost spike follows the meteor layout with ice essence and FreezeGland in place of fire
        // essence and Carapace.
        Item frostSpikeScroll = new(_magicBundle, "BMR_FrostSpikeScroll");
        frostSpikeScroll.Crafting.Add("BMR_SpellTable", 3);
        frostSpikeScroll.CraftAmount = 10;
        frostSpikeScroll.RequiredItems.Add("BMR_PaperAncient", 10);
        frostSpikeScroll.RequiredItems.Add("BMR_IceEssence", 20);
        frostSpikeScroll.RequiredItems.Add("FreezeGland", 20);
        frostSpikeScroll.RequiredItems.Add("Eitr", 20);
        frostSpikeScroll.Prefab.AddEffect();
        frostSpikeScroll.Configurable = Configurability.Full;

        // The ice-blocker prefab is registered with the frost spike but gets no stats here. Only
        // the "bmr_frostspike_projectile" Projectile is passed to StatsSetup below.
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_FrostSpike_Iceblocker");
        GameObject frostSpikeProjectile = PrefabManager.RegisterPrefab(_magicBundle, "bmr_frostspike_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_frostspikescroll_projectile");

        PrefabManager.RegisterPrefab(_magicBundle, "bmr_spawn_frostspike");

        // The scroll data and the projectile are configured by two separate FrostSpike overloads,
        // one taking ItemData and one taking Projectile.
        StatsSetup.FrostSpike(frostSpikeScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        StatsSetup.FrostSpike(frostSpikeProjectile.GetComponent<Projectile>());
        #endregion BMR_FrostSpikeScroll

        #region BMR_LightningStormScroll
        // Lightning storm uses lightning essence and Mandible, again at table level 3 with 10
        // ancient paper per craft of 10.
        Item lightningStormScroll = new(_magicBundle, "BMR_LightningStormScroll");
        lightningStormScroll.Crafting.Add("BMR_SpellTable", 3);
        lightningStormScroll.CraftAmount = 10;
        lightningStormScroll.RequiredItems.Add("BMR_PaperAncient", 10);
        lightningStormScroll.RequiredItems.Add("BMR_LightningEssence", 20);
        lightningStormScroll.RequiredItems.Add("Mandible", 20);
        lightningStormScroll.RequiredItems.Add("Eitr", 20);
        lightningStormScroll.Prefab.AddEffect();
        lightningStormScroll.Configurable = Configurability.Full;

        // An AOE prefab, two projectile prefabs and a spawn prefab make up the storm. The one kept
        // for stats is "bmr_lightningstorm_projectile".
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_LightningStorm_AOE");
        GameObject lightningStormProjectile = PrefabManager.RegisterPrefab(_magicBundle, "bmr_lightningstorm_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_lightningstormscroll_projectile");

        PrefabManager.RegisterPrefab(_magicBundle, "bmr_spawn_lightningstorm");

        StatsSetup.LightningStorm(lightningStormScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        StatsSetup.LightningStorm(lightningStormProjectile.GetComponent<Projectile>());
        #endregion BMR_LightningStormScroll

        #region BMR_PoisonMistScroll
        // Poison mist follows the same pattern with poison essence and Bilebag. Unlike the other
        // three it registers no separate AOE or blocker prefab.
        Item poisonScroll = new(_magicBundle, "BMR_PoisonMistScroll");
        poisonScroll.Crafting.Add("BMR_SpellTable", 3);
        poisonScroll.CraftAmount = 10;
        poisonScroll.RequiredItems.Add("BMR_PaperAncient", 10);
        poisonScroll.RequiredItems.Add("BMR_PoisonEssence", 20);
        poisonScroll.RequiredItems.Add("Bilebag", 20);
        poisonScroll.RequiredItems.Add("Eitr", 20);
        poisonScroll.Prefab.AddEffect();
        poisonScroll.Configurable = Configurability.Full;

        // The returned GameObject is kept so its Projectile can be passed to StatsSetup.PoisonMist
        // below.
        GameObject poisonProjectile = PrefabManager.RegisterPrefab(_magicBundle, "bmr_poisonmist_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_poisonmistscroll_projectile");

        PrefabManager.RegisterPrefab(_magicBundle, "bmr_spawn_poisonmist");

        StatsSetup.PoisonMist(poisonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        StatsSetup.PoisonMist(poisonProjectile.GetComponent<Projectile>());
        #endregion BMR_PoisonMistScroll

        #region BMR_FireWispScroll
        // Fire wisp is a low-tier unique scroll at table level 1. It uses 10 low paper and 10
        // Resin for 10 scrolls and needs no essence.
        Item fireWispScroll = new(_magicBundle, "BMR_FireWispScroll");
        fireWispScroll.Crafting.Add("BMR_SpellTable", 1);
        fireWispScroll.CraftAmount = 10;
        fireWispScroll.RequiredItems.Add("BMR_PaperLow", 10);
        fireWispScroll.RequiredItems.Add("Resin", 10);
        fireWispScroll.Prefab.AddEffect();
        fireWispScroll.Configurable = Configurability.Full;

        // Both wisp prefabs are registered without keeping a reference. Fire wisp gets no
        // Projectile stats call.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_firewisp");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_firewisp_aoe");

        // Only the ItemData overload of StatsSetup.FireWisp is called, because no projectile
        // component is fetched for this spell.
        StatsSetup.FireWisp(fireWispScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireWispScroll

        #region BMR_Portal
        // The portal scroll needs table level 1 but high paper, plus 5 AncientSeed and 5
        // GreydwarfEye per craft of 10.
        Item portalScroll = new(_magicBundle, "BMR_PortalScroll");
        portalScroll.Crafting.Add("BMR_SpellTable", 1);
        portalScroll.CraftAmount = 10;
        portalScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        portalScroll.RequiredItems.Add("AncientSeed", 5);
        portalScroll.RequiredItems.Add("GreydwarfEye", 5);
        portalScroll.Prefab.AddEffect();
        portalScroll.Configurable = Configurability.Full;

        // The projectile prefab is registered only for its side effect, and its return value is
        // discarded.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_portalscroll_projectile");
        // Looks up the child transform named "TELEPORT" directly under the registered portal
        // prefab. The prefab must contain that child: Transform.Find returns null when it is
        // missing, and the next line would then throw.
        Transform PortalTeleport = PrefabManager.RegisterPrefab(_magicBundle, "bmr_portal").transform.Find("TELEPORT");
        // Adds TeleportMagic only when the TELEPORT child does not already have one, so the prefab
        // never ends up with two copies. A second call to Init would otherwise stack another
        // component on the shared prefab.
        if (!PortalTeleport.gameObject.GetComponent<TeleportMagic>())
        {
            PortalTeleport.gameObject.AddComponent<TeleportMagic>();
        }

        // Unlike the other unique scrolls, the portal gets no spell-specific stats call. Its item
        // data only goes through the generic scroll stack-size setup.
        StatsSetup.SetScrollsMaxStackSize(portalScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_Portal
    }

    /// <summary>
    /// Registers six staves along a rising material ladder. Each has a base recipe and a separate,
    /// smaller upgrade recipe. None of them gets a Floater or a StatsSetup call here.
    /// </summary>
    private static void Staves()
    {
        #region BMR_WoodenStaff
        // The basic staff is crafted at a Workbench of level 1 from 18 Wood.
        Item woodenStaff = new(_magicBundle, "BMR_WoodenStaff");
        woodenStaff.Crafting.Add(CraftingTable.Workbench, 1);
        woodenStaff.RequiredItems.Add("Wood", 18);
        // Each upgrade costs 9 Wood, half the base recipe. Most staves below follow the same
        // half-cost rule for their upgrade materials.
        woodenStaff.RequiredUpgradeItems.Add("Wood", 9);
        woodenStaff.Configurable = Configurability.Full;
        #endregion BMR_WoodenStaff

        #region BMR_EmberStaff
        // Forge-crafted staff. Its base recipe includes 1 SurtlingCore that the upgrade recipe
        // does not repeat.
        Item emberStaff = new(_magicBundle, "BMR_EmberStaff");
        emberStaff.Crafting.Add(CraftingTable.Forge, 1);
        emberStaff.RequiredItems.Add("SurtlingCore", 1);
        emberStaff.RequiredItems.Add("Bronze", 12);
        emberStaff.RequiredItems.Add("Coal", 4);
        emberStaff.RequiredItems.Add("Copper", 4);
        // Upgrade costs are half the base amounts: 12 Bronze becomes 6, 4 Coal becomes 2, and 4
        // Copper becomes 2.
        emberStaff.RequiredUpgradeItems.Add("Bronze", 6);
        emberStaff.RequiredUpgradeItems.Add("Coal", 2);
        emberStaff.RequiredUpgradeItems.Add("Copper", 2);
        emberStaff.Configurable = Configurability.Full;
        #endregion BMR_EmberStaff

        #region BMR_AncientStaff
        // The base recipe needs 12 AncientSeed, which only appears there. The upgrade needs 18
        // Iron, 2 Root and 4 ElderBark, each half of its base amount.
        Item ancientStaff = new(_magicBundle, "BMR_AncientStaff");
        ancientStaff.Crafting.Add(CraftingTable.Forge, 1);
        ancientStaff.RequiredItems.Add("AncientSeed", 12);
        ancientStaff.RequiredItems.Add("Iron", 36);
        ancientStaff.RequiredItems.Add("Root", 4);
        ancientStaff.RequiredItems.Add("ElderBark", 8);
        ancientStaff.RequiredUpgradeItems.Add("Iron", 18);
        ancientStaff.RequiredUpgradeItems.Add("Root", 2);
        ancientStaff.RequiredUpgradeItems.Add("ElderBark", 4);
        ancientStaff.Configurable = Configurability.Full;
        #endregion BMR_AncientStaff

        #region BMR_SilverStaff
        // Silver tier. Its 16 Crystal is a one-time base cost. The other three materials drop to
        // half for upgrades (42 Silver becomes 21).
        Item silverStaff = new(_magicBundle, "BMR_SilverStaff");
        silverStaff.Crafting.Add(CraftingTable.Forge, 1);
        silverStaff.RequiredItems.Add("Crystal", 16);
        silverStaff.RequiredItems.Add("Silver", 42);
        silverStaff.RequiredItems.Add("WolfFang", 6);
        silverStaff.RequiredItems.Add("FreezeGland", 12);
        silverStaff.RequiredUpgradeItems.Add("Silver", 21);
        silverStaff.RequiredUpgradeItems.Add("WolfFang", 3);
        silverStaff.RequiredUpgradeItems.Add("FreezeGland", 6);
        silverStaff.Configurable = Configurability.Full;
        #endregion BMR_SilverStaff

        #region BMR_VoodooStaff
        // GoblinTotem is the one-time base component. FineWood, BlackMetal and Tar are halved for
        // upgrades (32 becomes 16, 22 becomes 11).
        Item voodooStaff = new(_magicBundle, "BMR_VoodooStaff");
        voodooStaff.Crafting.Add(CraftingTable.Forge, 1);
        voodooStaff.RequiredItems.Add("GoblinTotem", 4);
        voodooStaff.RequiredItems.Add("FineWood", 32);
        voodooStaff.RequiredItems.Add("BlackMetal", 22);
        voodooStaff.RequiredItems.Add("Tar", 22);
        voodooStaff.RequiredUpgradeItems.Add("FineWood", 16);
        voodooStaff.RequiredUpgradeItems.Add("BlackMetal", 11);
        voodooStaff.RequiredUpgradeItems.Add("Tar", 11);
        voodooStaff.Configurable = Configurability.Full;
        #endregion BMR_VoodooStaff

        #region BMR_ElvenStaff
        // Crafted at a Workbench rather than the Forge, with 60 Eitr as the one-time base
        // component.
        Item elvenStaff = new(_magicBundle, "BMR_ElvenStaff");
        elvenStaff.Crafting.Add(CraftingTable.Workbench, 1);
        elvenStaff.RequiredItems.Add("Eitr", 60);
        elvenStaff.RequiredItems.Add("Iron", 74);
        elvenStaff.RequiredItems.Add("Mandible", 28);
        elvenStaff.RequiredItems.Add("Silver", 22);
        // Iron and Mandible are halved for upgrades (74 becomes 37, 28 becomes 14). Silver goes
        // from 22 to 16 and does not follow that rule.
        elvenStaff.RequiredUpgradeItems.Add("Iron", 37);
        elvenStaff.RequiredUpgradeItems.Add("Mandible", 14);
        elvenStaff.RequiredUpgradeItems.Add("Silver", 16);
        elvenStaff.Configurable = Configurability.Full;
        #endregion BMR_ElvenStaff
    }

    /// <summary>
    /// Registers the four elemental essences as creature drops only. None of them gets a crafting
    /// recipe. Each essence has six common creatures at 35% for exactly one, plus the same six
    /// bosses at 50% for 2 to 3. Every essence then gets a Floater and the shared essence
    /// stack-size setup.
    /// </summary>
    private static void Essences()
    {
        #region BMR_FireEssence
        // Fire essence is obtainable only as a drop; nothing in this class adds a recipe for it.
        Item fireEssence = new(_magicBundle, "BMR_FireEssence");
        // The arguments are the creature prefab name, the drop chance as a fraction, and the
        // minimum and maximum count. For example, a Boar kill gives one fire essence with
        // probability 0.35. The final true is the same on every drop entry in this class.
        fireEssence.DropsFrom.Add("Boar", 0.35f, 1, 1, true);
        fireEssence.DropsFrom.Add("Greydwarf_Shaman", 0.35f, 1, 1, true);
        fireEssence.DropsFrom.Add("Draugr_Elite", 0.35f, 1, 1, true);
        fireEssence.DropsFrom.Add("Fenring_Cultist", 0.35f, 1, 1, true);
        fireEssence.DropsFrom.Add("GoblinShaman", 0.35f, 1, 1, true);
        fireEssence.DropsFrom.Add("Seeker", 0.35f, 1, 1, true);
        // Boss entries raise both chance and amount: 0.5 chance of 2 to 3 essences. These six boss
        // names are repeated verbatim in all four essence tables, so each boss can yield every
        // element.
        fireEssence.DropsFrom.Add("Eikthyr", 0.5f, 2, 3, true);
        fireEssence.DropsFrom.Add("gd_king", 0.5f, 2, 3, true);
        fireEssence.DropsFrom.Add("Bonemass", 0.5f, 2, 3, true);
        fireEssence.DropsFrom.Add("Dragon", 0.5f, 2, 3, true);
        fireEssence.DropsFrom.Add("GoblinKing", 0.5f, 2, 3, true);
        fireEssence.DropsFrom.Add("SeekerQueen", 0.5f, 2, 3, true);
        // Configurable is set before AddEffect here, the reverse of the scroll blocks. Nothing in
        // the code depends on that order.
        fireEssence.Configurable = Configurability.Full;
        fireEssence.Prefab.AddEffect();
        // Hands the shared item data to StatsSetup.SetEssencesMaxStackSize. The same call is made
        // for all four essences, so their stack limit is set in one place.
        StatsSetup.SetEssencesMaxStackSize(fireEssence.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireEssence

        #region BMR_IceEssence
        // Ice essence uses the same boss list as the other essences. Its common drops come from a
        // separate set of six creatures.
        Item iceEssence = new(_magicBundle, "BMR_IceEssence");
        iceEssence.DropsFrom.Add("Greyling", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("Greydwarf", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("Draugr", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("Hatchling", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("Goblin", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("SeekerBrood", 0.35f, 1, 1, true);
        iceEssence.DropsFrom.Add("Eikthyr", 0.5f, 2, 3, true);
        iceEssence.DropsFrom.Add("gd_king", 0.5f, 2, 3, true);
        iceEssence.DropsFrom.Add("Bonemass", 0.5f, 2, 3, true);
        iceEssence.DropsFrom.Add("Dragon", 0.5f, 2, 3, true);
        iceEssence.DropsFrom.Add("GoblinKing", 0.5f, 2, 3, true);
        iceEssence.DropsFrom.Add("SeekerQueen", 0.5f, 2, 3, true);
        iceEssence.Configurable = Configurability.Full;
        iceEssence.Prefab.AddEffect();
        StatsSetup.SetEssencesMaxStackSize(iceEssence.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceEssence

        #region BMR_LightningEssence
        // Lightning essence follows the same 0.35 and 0.5 drop structure with its own six common
        // creatures.
        Item LightningEssence = new(_magicBundle, "BMR_LightningEssence");
        LightningEssence.DropsFrom.Add("Deer", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("Greydwarf_Elite", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("Draugr_Ranged", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("Wolf", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("Deathsquito", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("SeekerBrute", 0.35f, 1, 1, true);
        LightningEssence.DropsFrom.Add("Eikthyr", 0.5f, 2, 3, true);
        LightningEssence.DropsFrom.Add("gd_king", 0.5f, 2, 3, true);
        LightningEssence.DropsFrom.Add("Bonemass", 0.5f, 2, 3, true);
        LightningEssence.DropsFrom.Add("Dragon", 0.5f, 2, 3, true);
        LightningEssence.DropsFrom.Add("GoblinKing", 0.5f, 2, 3, true);
        LightningEssence.DropsFrom.Add("SeekerQueen", 0.5f, 2, 3, true);
        LightningEssence.Configurable = Configurability.Full;
        LightningEssence.Prefab.AddEffect();
        StatsSetup.SetEssencesMaxStackSize(LightningEssence.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningEssence

        #region BMR_PoisonEssence
        // Poison essence completes the set. Its common sources (Neck, Skeleton, the three Blob
        // variants and Tick) do not overlap the other three tables.
        Item PoisonEssence = new(_magicBundle, "BMR_PoisonEssence");
        PoisonEssence.DropsFrom.Add("Neck", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("Skeleton", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("Blob", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("BlobElite", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("BlobTar", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("Tick", 0.35f, 1, 1, true);
        PoisonEssence.DropsFrom.Add("Eikthyr", 0.5f, 2, 3, true);
        PoisonEssence.DropsFrom.Add("gd_king", 0.5f, 2, 3, true);
        PoisonEssence.DropsFrom.Add("Bonemass", 0.5f, 2, 3, true);
        PoisonEssence.DropsFrom.Add("Dragon", 0.5f, 2, 3, true);
        PoisonEssence.DropsFrom.Add("GoblinKing", 0.5f, 2, 3, true);
        PoisonEssence.DropsFrom.Add("SeekerQueen", 0.5f, 2, 3, true);
        PoisonEssence.Configurable = Configurability.Full;
        PoisonEssence.Prefab.AddEffect();
        StatsSetup.SetEssencesMaxStackSize(PoisonEssence.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonEssence
    }

    /// <summary>
    /// Registers six fire scrolls that form two upgrade chains and two standalone tiers. Tier 2 is
    /// crafted from tier 1 and tier 4 from tier 3, while tiers 1, 3, 5 and 6 start from paper. Each
    /// scroll also drops from one common creature and one boss, and each passes its item data to
    /// its own StatsSetup method. Three shared projectile prefabs, one per pair of tiers, are
    /// registered at the end.
    /// </summary>
    private static void FireSpells()
    {
        // FIRESCROLL1
        #region BMR_FireScroll1
        Item fireScroll1 = new(_magicBundle, "BMR_FireScroll1");
        // Tier 1 needs only the base spell table (level 1).
        fireScroll1.Crafting.Add("BMR_SpellTable", 1);
        // Ten scrolls per craft from 10 low paper and 5 fire essence, so each scroll costs one
        // paper and half an essence.
        fireScroll1.CraftAmount = 10;
        fireScroll1.RequiredItems.Add("BMR_PaperLow", 10);
        fireScroll1.RequiredItems.Add("BMR_FireEssence", 5);
        fireScroll1.Configurable = Configurability.Full;
        // Standalone scroll drops use a lower 0.15 chance for one scroll. The paired boss gives
        // 0.2 for 2 to 3, below the 0.35 and 0.5 used for essences.
        fireScroll1.DropsFrom.Add("Boar", 0.15f, 1, 1, true);
        fireScroll1.DropsFrom.Add("Eikthyr", 0.2f, 2, 3, true);
        fireScroll1.Prefab.AddEffect();
        // Passes the ItemData to the tier-specific stats setter. Each fire tier has its own
        // StatsSetup method, unlike the summon scrolls, which share one.
        StatsSetup.FireScroll1(fireScroll1.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll1

        // FIRESCROLL2
        #region BMR_FireScroll2
        Item fireScroll2 = new(_magicBundle, "BMR_FireScroll2");
        // Tier 2 needs table level 2.
        fireScroll2.Crafting.Add("BMR_SpellTable", 2);
        // Tier 2 consumes 10 tier-1 scrolls and returns only 5. So 10 tier-2 scrolls take two
        // crafts: 20 tier-1 scrolls (two tier-1 crafts, 20 low paper and 10 essence), plus 10
        // essence and 2 AncientSeed in the tier-2 crafts.
        fireScroll2.CraftAmount = 5;
        fireScroll2.RequiredItems.Add("BMR_FireScroll1", 10);
        fireScroll2.RequiredItems.Add("BMR_FireEssence", 5);
        fireScroll2.RequiredItems.Add("AncientSeed", 1);
        fireScroll2.Configurable = Configurability.Full;
        fireScroll2.DropsFrom.Add("Greydwarf_Shaman", 0.15f, 1, 1, true);
        fireScroll2.DropsFrom.Add("gd_king", 0.2f, 2, 3, true);
        fireScroll2.Prefab.AddEffect();
        StatsSetup.FireScroll2(fireScroll2.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll2

        // FIRESCROLL3
        #region BMR_FireScroll3
        Item fireScroll3 = new(_magicBundle, "BMR_FireScroll3");
        // Tier 3 restarts the chain from high paper rather than consuming tier-2 scrolls.
        fireScroll3.Crafting.Add("BMR_SpellTable", 2);
        fireScroll3.CraftAmount = 10;
        // Each craft of 10 uses 10 high paper, 10 fire essence, 10 Resin and 5 Coal, so each
        // scroll costs one essence, twice the essence of a tier-1 scroll.
        fireScroll3.RequiredItems.Add("BMR_PaperHigh", 10);
        fireScroll3.RequiredItems.Add("BMR_FireEssence", 10);
        fireScroll3.RequiredItems.Add("Resin", 10);
        fireScroll3.RequiredItems.Add("Coal", 5);
        fireScroll3.Configurable = Configurability.Full;
        fireScroll3.DropsFrom.Add("Draugr_Elite", 0.15f, 1, 1, true);
        fireScroll3.DropsFrom.Add("Bonemass", 0.2f, 2, 3, true);
        fireScroll3.Prefab.AddEffect();
        StatsSetup.FireScroll3(fireScroll3.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll3

        // FIRESCROLL4
        #region BMR_FireScroll4
        Item fireScroll4 = new(_magicBundle, "BMR_FireScroll4");
        // Tier 4 mirrors tier 2: 10 tier-3 scrolls plus 5 essence and 5 AncientSeed give 5
        // scrolls. Each tier-4 scroll therefore costs two tier-3 scrolls, one essence and one
        // seed.
        fireScroll4.Crafting.Add("BMR_SpellTable", 2);
        fireScroll4.CraftAmount = 5;
        fireScroll4.RequiredItems.Add("BMR_FireScroll3", 10);
        fireScroll4.RequiredItems.Add("BMR_FireEssence", 5);
        fireScroll4.RequiredItems.Add("AncientSeed", 5);
        fireScroll4.Configurable = Configurability.Full;
        fireScroll4.DropsFrom.Add("Fenring_Cultist", 0.15f, 1, 1, true);
        fireScroll4.DropsFrom.Add("Dragon", 0.2f, 2, 3, true);
        fireScroll4.Prefab.AddEffect();
        StatsSetup.FireScroll4(fireScroll4.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll4

        // FIRESCROLL5
        #region BMR_FireScroll5
        Item fireScroll5 = new(_magicBundle, "BMR_FireScroll5");
        // Tier 5 starts again from paper at table level 2, with Obsidian and Iron as its extra
        // materials.
        fireScroll5.Crafting.Add("BMR_SpellTable", 2);
        fireScroll5.CraftAmount = 10;
        fireScroll5.RequiredItems.Add("BMR_PaperHigh", 10);
        fireScroll5.RequiredItems.Add("BMR_FireEssence", 10);
        fireScroll5.RequiredItems.Add("Obsidian", 5);
        fireScroll5.RequiredItems.Add("Iron", 5);
        fireScroll5.Configurable = Configurability.Full;
        fireScroll5.DropsFrom.Add("GoblinShaman", 0.15f, 1, 1, true);
        fireScroll5.DropsFrom.Add("GoblinKing", 0.2f, 2, 3, true);
        fireScroll5.Prefab.AddEffect();
        StatsSetup.FireScroll5(fireScroll5.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll5

        // FIRESCROLL6
        #region BMR_FireScroll6
        Item fireScroll6 = new(_magicBundle, "BMR_FireScroll6");
        // Tier 6 is the only fire scroll that needs table level 3. Its extras are Eitr and
        // BlackMetal.
        fireScroll6.Crafting.Add("BMR_SpellTable", 3);
        fireScroll6.CraftAmount = 10;
        fireScroll6.RequiredItems.Add("BMR_PaperHigh", 10);
        fireScroll6.RequiredItems.Add("BMR_FireEssence", 10);
        fireScroll6.RequiredItems.Add("Eitr", 10);
        fireScroll6.RequiredItems.Add("BlackMetal", 5);
        fireScroll6.Configurable = Configurability.Full;
        fireScroll6.DropsFrom.Add("Seeker", 0.15f, 1, 1, true);
        fireScroll6.DropsFrom.Add("SeekerQueen", 0.2f, 2, 3, true);
        fireScroll6.Prefab.AddEffect();
        StatsSetup.FireScroll6(fireScroll6.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_FireScroll6

        #region FIRESCROLLS_Projectile
        // The numbers in these names group tiers 1–2, 3–4 and 5–6. Nothing in this method links a
        // scroll to its projectile; the prefabs are only registered by name.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_firescroll12_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_firescroll34_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_firescroll56_projectile");
        #endregion FIRESCROLLS_Projectile
    }

    /// <summary>
    /// Registers six healing scrolls with the same tier, yield and drop layout as the fire scrolls.
    /// Tiers 2 and 4 consume 10 of the tier below and return 5. The recipes use food and monster
    /// ingredients instead of an essence. Six AOE prefabs, one per tier, are registered at the end
    /// instead of projectiles.
    /// </summary>
    private static void HealingSpells()
    {
        // HEALSCROLL1
        #region BMR_HealScroll1
        Item healScroll1 = new(_magicBundle, "BMR_HealScroll1");
        // Tier 1 heal needs table level 1: 10 low paper and 5 Honey make 10 scrolls.
        healScroll1.Crafting.Add("BMR_SpellTable", 1);
        healScroll1.CraftAmount = 10;
        healScroll1.RequiredItems.Add("BMR_PaperLow", 10);
        // Healing is the only one of the five tiered schools whose scrolls need no essence.
        healScroll1.RequiredItems.Add("Honey", 5);
        healScroll1.Configurable = Configurability.Full;
        healScroll1.DropsFrom.Add("Deer", 0.15f, 1, 1, true);
        healScroll1.DropsFrom.Add("Eikthyr", 0.2f, 2, 3, true);
        healScroll1.Prefab.AddEffect();
        StatsSetup.HealScroll1(healScroll1.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll1

        // HEALSCROLL2
        #region BMR_HealScroll2
        Item healScroll2 = new(_magicBundle, "BMR_HealScroll2");
        // Tier 2 consumes 10 tier-1 scrolls and one AncientSeed per craft of 5, so each tier-2
        // scroll costs two tier-1 scrolls and a fifth of a seed.
        healScroll2.Crafting.Add("BMR_SpellTable", 2);
        healScroll2.CraftAmount = 5;
        healScroll2.RequiredItems.Add("BMR_HealScroll1", 10);
        healScroll2.RequiredItems.Add("AncientSeed", 1);
        healScroll2.Configurable = Configurability.Full;
        healScroll2.DropsFrom.Add("Troll", 0.15f, 1, 1, true);
        healScroll2.DropsFrom.Add("gd_king", 0.2f, 2, 3, true);
        healScroll2.Prefab.AddEffect();
        StatsSetup.HealScroll2(healScroll2.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll2

        // HEALSCROLL3
        #region BMR_HealScroll3
        Item healScroll3 = new(_magicBundle, "BMR_HealScroll3");
        healScroll3.Crafting.Add("BMR_SpellTable", 2);
        healScroll3.CraftAmount = 10;
        // Tier 3 starts from high paper with Honey, Blueberries and Raspberry.
        healScroll3.RequiredItems.Add("BMR_PaperHigh", 10);
        healScroll3.RequiredItems.Add("Honey", 5);
        healScroll3.RequiredItems.Add("Blueberries", 10);
        healScroll3.RequiredItems.Add("Raspberry", 10);
        healScroll3.Configurable = Configurability.Full;
        healScroll3.DropsFrom.Add("Wraith", 0.15f, 1, 1, true);
        healScroll3.DropsFrom.Add("Bonemass", 0.2f, 2, 3, true);
        healScroll3.Prefab.AddEffect();
        StatsSetup.HealScroll3(healScroll3.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll3

        // HEALSCROLL4
        #region BMR_HealScroll4
        Item healScroll4 = new(_magicBundle, "BMR_HealScroll4");
        // Tier 4 follows the same 10-to-5 rule, from tier 3 with 5 AncientSeed.
        healScroll4.Crafting.Add("BMR_SpellTable", 2);
        healScroll4.CraftAmount = 5;
        healScroll4.RequiredItems.Add("BMR_HealScroll3", 10);
        healScroll4.RequiredItems.Add("AncientSeed", 5);
        healScroll4.Configurable = Configurability.Full;
        healScroll4.DropsFrom.Add("StoneGolem", 0.15f, 1, 1, true);
        healScroll4.DropsFrom.Add("Dragon", 0.2f, 2, 3, true);
        healScroll4.Prefab.AddEffect();
        StatsSetup.HealScroll4(healScroll4.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll4

        // HEALSCROLL5
        #region BMR_HealScroll5
        Item healScroll5 = new(_magicBundle, "BMR_HealScroll5");
        // Tier 5 adds Bloodbag, Cloudberry and Blueberries to high paper.
        healScroll5.Crafting.Add("BMR_SpellTable", 2);
        healScroll5.CraftAmount = 10;
        healScroll5.RequiredItems.Add("BMR_PaperHigh", 10);
        healScroll5.RequiredItems.Add("Bloodbag", 5);
        healScroll5.RequiredItems.Add("Cloudberry", 5);
        healScroll5.RequiredItems.Add("Blueberries", 10);
        healScroll5.Configurable = Configurability.Full;
        healScroll5.DropsFrom.Add("Lox", 0.15f, 1, 1, true);
        healScroll5.DropsFrom.Add("GoblinKing", 0.2f, 2, 3, true);
        healScroll5.Prefab.AddEffect();
        StatsSetup.HealScroll5(healScroll5.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll5

        // HEALSCROLL6
        #region BMR_HealScroll6
        Item healScroll6 = new(_magicBundle, "BMR_HealScroll6");
        // Only tier 6 needs table level 3. Its extras are Eitr, RoyalJelly and GiantBloodSack.
        healScroll6.Crafting.Add("BMR_SpellTable", 3);
        healScroll6.CraftAmount = 10;
        healScroll6.RequiredItems.Add("BMR_PaperHigh", 10);
        healScroll6.RequiredItems.Add("Eitr", 5);
        healScroll6.RequiredItems.Add("RoyalJelly", 5);
        healScroll6.RequiredItems.Add("GiantBloodSack", 5);
        healScroll6.Configurable = Configurability.Full;
        healScroll6.DropsFrom.Add("Tick", 0.15f, 1, 1, true);
        healScroll6.DropsFrom.Add("SeekerQueen", 0.2f, 2, 3, true);
        healScroll6.Prefab.AddEffect();
        StatsSetup.HealScroll6(healScroll6.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_HealScroll6

        #region HEALSCROLL_AOE
        // One AOE prefab per heal tier, named 1 through 6, unlike the three paired projectiles of
        // the damage schools.
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll1_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll2_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll3_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll4_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll5_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_HealScroll6_AOE");
        #endregion HEALSCROLL_AOE
    }

    /// <summary>
    /// Registers six ice scrolls with the same chain layout as fire. Tiers 2 and 4 turn 10 lower
    /// scrolls into 5, and the others start from paper and ice essence. Each tier has its own
    /// creature and boss drop and its own StatsSetup method. Three paired projectile prefabs come
    /// last.
    /// </summary>
    private static void IceSpells()
    {
        // ICESCROLL1
        #region BMR_IceScroll1
        Item iceScroll1 = new(_magicBundle, "BMR_IceScroll1");
        // Tier 1: 10 low paper and 5 ice essence give 10 scrolls at table level 1.
        iceScroll1.Crafting.Add("BMR_SpellTable", 1);
        iceScroll1.CraftAmount = 10;
        iceScroll1.RequiredItems.Add("BMR_PaperLow", 10);
        iceScroll1.RequiredItems.Add("BMR_IceEssence", 5);
        iceScroll1.Configurable = Configurability.Full;
        iceScroll1.DropsFrom.Add("Greyling", 0.15f, 1, 1, true);
        iceScroll1.DropsFrom.Add("Eikthyr", 0.2f, 2, 3, true);
        iceScroll1.Prefab.AddEffect();
        StatsSetup.IceScroll1(iceScroll1.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll1

        // ICESCROLL2
        #region BMR_IceScroll2
        Item iceScroll2 = new(_magicBundle, "BMR_IceScroll2");
        // Tier 2 needs table level 2 and consumes the tier-1 scroll itself. Crafting 5 takes 10
        // tier-1 scrolls, 5 essence and 1 AncientSeed.
        iceScroll2.Crafting.Add("BMR_SpellTable", 2);
        iceScroll2.CraftAmount = 5;
        iceScroll2.RequiredItems.Add("BMR_IceScroll1", 10);
        iceScroll2.RequiredItems.Add("BMR_IceEssence", 5);
        iceScroll2.RequiredItems.Add("AncientSeed", 1);
        iceScroll2.Configurable = Configurability.Full;
        iceScroll2.DropsFrom.Add("Greydwarf", 0.15f, 1, 1, true);
        iceScroll2.DropsFrom.Add("gd_king", 0.2f, 2, 3, true);
        iceScroll2.Prefab.AddEffect();
        StatsSetup.IceScroll2(iceScroll2.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll2

        // ICESCROLL3
        #region BMR_IceScroll3
        Item iceScroll3 = new(_magicBundle, "BMR_IceScroll3");
        // Tier 3 from high paper uses 10 essence plus 5 Thistle per 10 scrolls.
        iceScroll3.Crafting.Add("BMR_SpellTable", 2);
        iceScroll3.CraftAmount = 10;
        iceScroll3.RequiredItems.Add("BMR_PaperHigh", 10);
        iceScroll3.RequiredItems.Add("BMR_IceEssence", 10);
        iceScroll3.RequiredItems.Add("Thistle", 5);
        iceScroll3.Configurable = Configurability.Full;
        iceScroll3.DropsFrom.Add("Draugr", 0.15f, 1, 1, true);
        iceScroll3.DropsFrom.Add("Bonemass", 0.2f, 2, 3, true);
        iceScroll3.Prefab.AddEffect();
        StatsSetup.IceScroll3(iceScroll3.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll3

        // ICESCROLL4
        #region BMR_IceScroll4
        Item iceScroll4 = new(_magicBundle, "BMR_IceScroll4");
        // Tier 4 is the 10-to-5 upgrade of tier 3, with 5 AncientSeed.
        iceScroll4.Crafting.Add("BMR_SpellTable", 2);
        iceScroll4.CraftAmount = 5;
        iceScroll4.RequiredItems.Add("BMR_IceScroll3", 10);
        iceScroll4.RequiredItems.Add("BMR_IceEssence", 5);
        iceScroll4.RequiredItems.Add("AncientSeed", 5);
        iceScroll4.Configurable = Configurability.Full;
        iceScroll4.DropsFrom.Add("Hatchling", 0.15f, 1, 1, true);
        iceScroll4.DropsFrom.Add("Dragon", 0.2f, 2, 3, true);
        iceScroll4.Prefab.AddEffect();
        StatsSetup.IceScroll4(iceScroll4.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll4

        // ICESCROLL5
        #region BMR_IceScroll5
        Item iceScroll5 = new(_magicBundle, "BMR_IceScroll5");
        // Tier 5 takes only 5 ice essence per craft, where fire tier 5 takes 10. Its extras are
        // FreezeGland and Cloudberry.
        iceScroll5.Crafting.Add("BMR_SpellTable", 2);
        iceScroll5.CraftAmount = 10;
        iceScroll5.RequiredItems.Add("BMR_PaperHigh", 10);
        iceScroll5.RequiredItems.Add("BMR_IceEssence", 5);
        iceScroll5.RequiredItems.Add("FreezeGland", 5);
        iceScroll5.RequiredItems.Add("Cloudberry", 5);
        iceScroll5.Configurable = Configurability.Full;
        iceScroll5.DropsFrom.Add("Goblin", 0.15f, 1, 1, true);
        iceScroll5.DropsFrom.Add("GoblinKing", 0.2f, 2, 3, true);
        iceScroll5.Prefab.AddEffect();
        StatsSetup.IceScroll5(iceScroll5.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll5

        // ICESCROLL6
        #region BMR_IceScroll6
        Item iceScroll6 = new(_magicBundle, "BMR_IceScroll6");
        // Tier 6 needs table level 3. It adds Eitr and MushroomMagecap to the paper and essence.
        iceScroll6.Crafting.Add("BMR_SpellTable", 3);
        iceScroll6.CraftAmount = 10;
        iceScroll6.RequiredItems.Add("BMR_PaperHigh", 10);
        iceScroll6.RequiredItems.Add("BMR_IceEssence", 10);
        iceScroll6.RequiredItems.Add("Eitr", 10);
        iceScroll6.RequiredItems.Add("MushroomMagecap", 5);
        iceScroll6.Configurable = Configurability.Full;
        iceScroll6.DropsFrom.Add("SeekerBrood", 0.15f, 1, 1, true);
        iceScroll6.DropsFrom.Add("SeekerQueen", 0.2f, 2, 3, true);
        iceScroll6.Prefab.AddEffect();
        StatsSetup.IceScroll6(iceScroll6.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_IceScroll6

        #region ICESCROLLS_Projectile
        // Projectile prefabs shared by tier pairs 1–2, 3–4 and 5–6, registered only by name.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_icescroll12_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_icescroll34_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_icescroll56_projectile");
        #endregion ICESCROLLS_Projectile
    }

    /// <summary>
    /// Registers six lightning scrolls with the same two upgrade chains, drop pattern and per-tier
    /// stats calls as fire and ice. They finish with three paired projectile prefabs.
    /// </summary>
    private static void LightningSpells()
    {
        // LIGHTNINGSCROLL1
        #region BMR_LightningScroll1
        Item lightningScroll1 = new(_magicBundle, "BMR_LightningScroll1");
        // Tier 1: 10 low paper and 5 lightning essence give 10 scrolls.
        lightningScroll1.Crafting.Add("BMR_SpellTable", 1);
        lightningScroll1.CraftAmount = 10;
        lightningScroll1.RequiredItems.Add("BMR_PaperLow", 10);
        lightningScroll1.RequiredItems.Add("BMR_LightningEssence", 5);
        lightningScroll1.Configurable = Configurability.Full;
        lightningScroll1.DropsFrom.Add("Deer", 0.15f, 1, 1, true);
        lightningScroll1.DropsFrom.Add("Eikthyr", 0.2f, 2, 3, true);
        lightningScroll1.Prefab.AddEffect();
        StatsSetup.LightningScroll1(lightningScroll1.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll1

        // LIGHTNINGSCROLL2
        #region BMR_LightningScroll2
        Item lightningScroll2 = new(_magicBundle, "BMR_LightningScroll2");
        // Tier 2 consumes 10 tier-1 scrolls for 5 new ones, together with 5 essence and 1
        // AncientSeed.
        lightningScroll2.Crafting.Add("BMR_SpellTable", 2);
        lightningScroll2.CraftAmount = 5;
        lightningScroll2.RequiredItems.Add("BMR_LightningScroll1", 10);
        lightningScroll2.RequiredItems.Add("BMR_LightningEssence", 5);
        lightningScroll2.RequiredItems.Add("AncientSeed", 1);
        lightningScroll2.Configurable = Configurability.Full;
        lightningScroll2.DropsFrom.Add("Greydwarf_Elite", 0.15f, 1, 1, true);
        lightningScroll2.DropsFrom.Add("gd_king", 0.2f, 2, 3, true);
        lightningScroll2.Prefab.AddEffect();
        StatsSetup.LightningScroll2(lightningScroll2.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll2

        // LIGHTNINGSCROLL3
        #region BMR_LightningScroll3
        Item lightningScroll3 = new(_magicBundle, "BMR_LightningScroll3");
        // Tier 3 uses high paper, 10 essence and 5 Guck per 10 scrolls.
        lightningScroll3.Crafting.Add("BMR_SpellTable", 2);
        lightningScroll3.CraftAmount = 10;
        lightningScroll3.RequiredItems.Add("BMR_PaperHigh", 10);
        lightningScroll3.RequiredItems.Add("BMR_LightningEssence", 10);
        lightningScroll3.RequiredItems.Add("Guck", 5);
        lightningScroll3.Configurable = Configurability.Full;
        lightningScroll3.DropsFrom.Add("Draugr_Ranged", 0.15f, 1, 1, true);
        lightningScroll3.DropsFrom.Add("Bonemass", 0.2f, 2, 3, true);
        lightningScroll3.Prefab.AddEffect();
        StatsSetup.LightningScroll3(lightningScroll3.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll3

        // LIGHTNINGSCROLL4
        #region BMR_LightningScroll4
        Item lightningScroll4 = new(_magicBundle, "BMR_LightningScroll4");
        // Tier 4 upgrades 10 tier-3 scrolls into 5 and needs 5 AncientSeed.
        lightningScroll4.Crafting.Add("BMR_SpellTable", 2);
        lightningScroll4.CraftAmount = 5;
        lightningScroll4.RequiredItems.Add("BMR_LightningScroll3", 10);
        lightningScroll4.RequiredItems.Add("BMR_LightningEssence", 5);
        lightningScroll4.RequiredItems.Add("AncientSeed", 5);
        lightningScroll4.Configurable = Configurability.Full;
        lightningScroll4.DropsFrom.Add("Wolf", 0.15f, 1, 1, true);
        lightningScroll4.DropsFrom.Add("Dragon", 0.2f, 2, 3, true);
        lightningScroll4.Prefab.AddEffect();
        StatsSetup.LightningScroll4(lightningScroll4.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll4

        // LIGHTNINGSCROLL5
        #region BMR_LightningScroll5
        Item lightningScroll5 = new(_magicBundle, "BMR_LightningScroll5");
        // Tier 5 adds BlackMetal and Flax.
        lightningScroll5.Crafting.Add("BMR_SpellTable", 2);
        lightningScroll5.CraftAmount = 10;
        lightningScroll5.RequiredItems.Add("BMR_PaperHigh", 10);
        lightningScroll5.RequiredItems.Add("BMR_LightningEssence", 10);
        lightningScroll5.RequiredItems.Add("BlackMetal", 5);
        lightningScroll5.RequiredItems.Add("Flax", 5);
        lightningScroll5.Configurable = Configurability.Full;
        lightningScroll5.DropsFrom.Add("Deathsquito", 0.15f, 1, 1, true);
        lightningScroll5.DropsFrom.Add("GoblinKing", 0.2f, 2, 3, true);
        lightningScroll5.Prefab.AddEffect();
        StatsSetup.LightningScroll5(lightningScroll5.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll5

        // LIGHTNINGSCROLL6
        #region BMR_LightningScroll6
        Item lightningScroll6 = new(_magicBundle, "BMR_LightningScroll6");
        // Tier 6 at table level 3 adds Eitr and BlackMarble.
        lightningScroll6.Crafting.Add("BMR_SpellTable", 3);
        lightningScroll6.CraftAmount = 10;
        lightningScroll6.RequiredItems.Add("BMR_PaperHigh", 10);
        lightningScroll6.RequiredItems.Add("BMR_LightningEssence", 10);
        lightningScroll6.RequiredItems.Add("Eitr", 5);
        lightningScroll6.RequiredItems.Add("BlackMarble", 5);
        lightningScroll6.Configurable = Configurability.Full;
        lightningScroll6.DropsFrom.Add("SeekerBrute", 0.15f, 1, 1, true);
        lightningScroll6.DropsFrom.Add("SeekerQueen", 0.2f, 2, 3, true);
        lightningScroll6.Prefab.AddEffect();
        StatsSetup.LightningScroll6(lightningScroll6.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_LightningScroll6

        #region LIGHTNINGSCROLLS_Projectile
        // One projectile prefab per tier pair, registered the same way as for fire and ice.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_lightningscroll12_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_lightningscroll34_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_lightningscroll56_projectile");
        #endregion LIGHTNINGSCROLLS_Projectile
    }

    /// <summary>
    /// Registers six poison scrolls in the same two-chain layout as the other elemental schools.
    /// Each drop pairs one poison-essence creature with a boss, and three shared projectile prefabs
    /// close the method.
    /// </summary>
    private static void PoisonSpells()
    {
        // POISONSCROLL1
        #region BMR_PoisonScroll1
        Item poisonScroll1 = new(_magicBundle, "BMR_PoisonScroll1");
        // Tier 1: 10 low paper and 5 poison essence make 10 scrolls at table level 1.
        poisonScroll1.Crafting.Add("BMR_SpellTable", 1);
        poisonScroll1.CraftAmount = 10;
        poisonScroll1.RequiredItems.Add("BMR_PaperLow", 10);
        poisonScroll1.RequiredItems.Add("BMR_PoisonEssence", 5);
        poisonScroll1.Configurable = Configurability.Full;
        poisonScroll1.DropsFrom.Add("Neck", 0.15f, 1, 1, true);
        poisonScroll1.DropsFrom.Add("Eikthyr", 0.2f, 2, 3, true);
        poisonScroll1.Prefab.AddEffect();
        StatsSetup.PoisonScroll1(poisonScroll1.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll1

        // POISONSCROLL2
        #region BMR_PoisonScroll2
        Item poisonScroll2 = new(_magicBundle, "BMR_PoisonScroll2");
        // Tier 2 needs 10 tier-1 scrolls, 5 essence and 1 AncientSeed per 5 scrolls.
        poisonScroll2.Crafting.Add("BMR_SpellTable", 2);
        poisonScroll2.CraftAmount = 5;
        poisonScroll2.RequiredItems.Add("BMR_PoisonScroll1", 10);
        poisonScroll2.RequiredItems.Add("BMR_PoisonEssence", 5);
        poisonScroll2.RequiredItems.Add("AncientSeed", 1);
        poisonScroll2.Configurable = Configurability.Full;
        poisonScroll2.DropsFrom.Add("Skeleton", 0.15f, 1, 1, true);
        poisonScroll2.DropsFrom.Add("gd_king", 0.2f, 2, 3, true);
        poisonScroll2.Prefab.AddEffect();
        StatsSetup.PoisonScroll2(poisonScroll2.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll2

        // POISONSCROLL3
        #region BMR_PoisonScroll3
        Item poisonScroll3 = new(_magicBundle, "BMR_PoisonScroll3");
        // Tier 3 uses high paper, 10 essence and 5 Ooze.
        poisonScroll3.Crafting.Add("BMR_SpellTable", 2);
        poisonScroll3.CraftAmount = 10;
        poisonScroll3.RequiredItems.Add("BMR_PaperHigh", 10);
        poisonScroll3.RequiredItems.Add("BMR_PoisonEssence", 10);
        poisonScroll3.RequiredItems.Add("Ooze", 5);
        poisonScroll3.Configurable = Configurability.Full;
        poisonScroll3.DropsFrom.Add("Blob", 0.15f, 1, 1, true);
        poisonScroll3.DropsFrom.Add("Bonemass", 0.2f, 2, 3, true);
        poisonScroll3.Prefab.AddEffect();
        StatsSetup.PoisonScroll3(poisonScroll3.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll3

        // POISONSCROLL4
        #region BMR_PoisonScroll4
        Item poisonScroll4 = new(_magicBundle, "BMR_PoisonScroll4");
        // Tier 4 turns 10 tier-3 scrolls into 5 with 5 AncientSeed.
        poisonScroll4.Crafting.Add("BMR_SpellTable", 2);
        poisonScroll4.CraftAmount = 5;
        poisonScroll4.RequiredItems.Add("BMR_PoisonScroll3", 10);
        poisonScroll4.RequiredItems.Add("BMR_PoisonEssence", 5);
        poisonScroll4.RequiredItems.Add("AncientSeed", 5);
        poisonScroll4.Configurable = Configurability.Full;
        poisonScroll4.DropsFrom.Add("BlobElite", 0.15f, 1, 1, true);
        poisonScroll4.DropsFrom.Add("Dragon", 0.2f, 2, 3, true);
        poisonScroll4.Prefab.AddEffect();
        StatsSetup.PoisonScroll4(poisonScroll4.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll4

        // POISONSCROLL5
        #region BMR_PoisonScroll5
        Item poisonScroll5 = new(_magicBundle, "BMR_PoisonScroll5");
        // Tier 5 adds Tar and Barley.
        poisonScroll5.Crafting.Add("BMR_SpellTable", 2);
        poisonScroll5.CraftAmount = 10;
        poisonScroll5.RequiredItems.Add("BMR_PaperHigh", 10);
        poisonScroll5.RequiredItems.Add("BMR_PoisonEssence", 10);
        poisonScroll5.RequiredItems.Add("Tar", 5);
        poisonScroll5.RequiredItems.Add("Barley", 5);
        poisonScroll5.Configurable = Configurability.Full;
        poisonScroll5.DropsFrom.Add("BlobTar", 0.15f, 1, 1, true);
        poisonScroll5.DropsFrom.Add("GoblinKing", 0.2f, 2, 3, true);
        poisonScroll5.Prefab.AddEffect();
        StatsSetup.PoisonScroll5(poisonScroll5.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll5

        // POISONSCROLL6
        #region BMR_PoisonScroll6
        Item poisonScroll6 = new(_magicBundle, "BMR_PoisonScroll6");
        // Tier 6 needs 4 Eitr rather than the 5 or 10 used by the other tier-6 scrolls, plus 5
        // Bilebag.
        poisonScroll6.Crafting.Add("BMR_SpellTable", 3);
        poisonScroll6.CraftAmount = 10;
        poisonScroll6.RequiredItems.Add("BMR_PaperHigh", 10);
        poisonScroll6.RequiredItems.Add("BMR_PoisonEssence", 10);
        poisonScroll6.RequiredItems.Add("Eitr", 4);
        poisonScroll6.RequiredItems.Add("Bilebag", 5);
        poisonScroll6.Configurable = Configurability.Full;
        // Tick also drops heal tier 6 at the same 0.15 chance, so it appears in two scroll drop
        // tables.
        poisonScroll6.DropsFrom.Add("Tick", 0.15f, 1, 1, true);
        poisonScroll6.DropsFrom.Add("SeekerQueen", 0.2f, 2, 3, true);
        poisonScroll6.Prefab.AddEffect();
        StatsSetup.PoisonScroll6(poisonScroll6.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PoisonScroll6

        #region POISONSCROLLS_Projectile
        // Shared projectile prefabs for tier pairs 1–2, 3–4 and 5–6.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_poisonscroll12_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_poisonscroll34_projectile");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_poisonscroll56_projectile");
        #endregion POISONSCROLLS_Projectile
    }

    /// <summary>
    /// Registers twelve armor pieces in three sets of four, all crafted at the Workbench. Each
    /// block has the same steps: recipe, shader replacement, a new status-effect instance named
    /// after the piece, then a config hook and an equip binding. The two capes from the later sets
    /// use SlowFallAndEitr; every other piece uses AddEitr. Each effect's Eitr value comes from its
    /// own ConfigSetup entry.
    /// </summary>
    private static void Armors()
    {
        #region BMR_TatteredCape
        // The tattered set is the cheapest. Its materials are mostly DeerHide, LeatherScraps and
        // Resin.
        Item tatteredCape = new(_magicBundle, "BMR_TatteredCape");
        tatteredCape.Crafting.Add(CraftingTable.Workbench, 1);
        tatteredCape.RequiredItems.Add("BoneFragments", 2);
        tatteredCape.RequiredItems.Add("DeerHide", 6);
        tatteredCape.RequiredItems.Add("LeatherScraps", 8);
        tatteredCape.RequiredItems.Add("Resin", 4);
        // Upgrade costs are half of the matching base amounts (6 DeerHide becomes 3).
        // BoneFragments appear only in the base recipe.
        tatteredCape.RequiredUpgradeItems.Add("DeerHide", 3);
        tatteredCape.RequiredUpgradeItems.Add("LeatherScraps", 4);
        tatteredCape.RequiredUpgradeItems.Add("Resin", 2);
        tatteredCape.Configurable = Configurability.Full;
        // Armor prefabs go through ShaderReplacer; the staves and scrolls above do not.
        ShaderReplacer.Replace(tatteredCape.Prefab);

        // The item data is fetched once so the status effect can be attached to its shared section
        // below.
        ItemDrop.ItemData tatteredCape_ItemData = tatteredCape.Prefab.GetComponent<ItemDrop>().m_itemData;

        // Creates a fresh ScriptableObject instance at runtime rather than loading one from the
        // bundle. Each piece gets its own instance, so changing one piece's Eitr never affects
        // another.
        AddEitr tatteredCape_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        // Gives the runtime instance a name. Instances from CreateInstance have none otherwise,
        // and each piece here gets a distinct lowercase one.
        tatteredCape_StatEffect.name = "bmr_tatteredcape";

        // The lambda captures this exact effect instance. When the tattered cape's config value
        // changes, the instance already bound to the item is updated in place, with no
        // re-registration.
        ConfigSetup._tatteredCapeEitr.SettingChanged += (_, __) => tatteredCape_StatEffect.SetEitr(ConfigSetup._tatteredCapeEitr.Value);
        // Applies the current config value immediately. SettingChanged only fires on later
        // changes, so without this call the effect would keep its default until the first edit.
        tatteredCape_StatEffect.SetEitr(ConfigSetup._tatteredCapeEitr.Value);

        // Binding the effect as the equip status effect makes it active while the item is worn.
        // The prefab's shared data is what every copy of this item reads.
        tatteredCape_ItemData.m_shared.m_equipStatusEffect = tatteredCape_StatEffect;
        #endregion BMR_TatteredCape

        #region BMR_TatteredChest
        // The tattered chest replaces BoneFragments with 2 AncientSeed as its one-time material.
        // The same effect setup follows.
        Item tatteredChest = new(_magicBundle, "BMR_TatteredChest");
        tatteredChest.Crafting.Add(CraftingTable.Workbench, 1);
        tatteredChest.RequiredItems.Add("AncientSeed", 2);
        tatteredChest.RequiredItems.Add("DeerHide", 8);
        tatteredChest.RequiredItems.Add("LeatherScraps", 14);
        tatteredChest.RequiredItems.Add("Resin", 6);
        tatteredChest.RequiredUpgradeItems.Add("DeerHide", 4);
        tatteredChest.RequiredUpgradeItems.Add("LeatherScraps", 7);
        tatteredChest.RequiredUpgradeItems.Add("Resin", 3);
        tatteredChest.Configurable = Configurability.Full;
        ShaderReplacer.Replace(tatteredChest.Prefab);

        ItemDrop.ItemData tatteredChest_ItemData = tatteredChest.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr tatteredChest_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        tatteredChest_StatEffect.name = "bmr_tatteredchest";

        // The hook reads _tatteredChestEitr, its own entry. Each piece must be paired with its own
        // config entry or two pieces would follow one value.
        ConfigSetup._tatteredChestEitr.SettingChanged += (_, __) => tatteredChest_StatEffect.SetEitr(ConfigSetup._tatteredChestEitr.Value);
        tatteredChest_StatEffect.SetEitr(ConfigSetup._tatteredChestEitr.Value);

        tatteredChest_ItemData.m_shared.m_equipStatusEffect = tatteredChest_StatEffect;
        #endregion BMR_TatteredChest

        #region BMR_TatteredHelm
        // The tattered helm swaps in Feathers and GreydwarfEye. Its upgrade costs half the base
        // DeerHide, LeatherScraps and GreydwarfEye.
        Item tatteredHelm = new(_magicBundle, "BMR_TatteredHelm");
        tatteredHelm.Crafting.Add(CraftingTable.Workbench, 1);
        tatteredHelm.RequiredItems.Add("Feathers", 8);
        tatteredHelm.RequiredItems.Add("DeerHide", 6);
        tatteredHelm.RequiredItems.Add("LeatherScraps", 8);
        tatteredHelm.RequiredItems.Add("GreydwarfEye", 4);
        tatteredHelm.RequiredUpgradeItems.Add("DeerHide", 3);
        tatteredHelm.RequiredUpgradeItems.Add("LeatherScraps", 4);
        tatteredHelm.RequiredUpgradeItems.Add("GreydwarfEye", 2);
        tatteredHelm.Configurable = Configurability.Full;
        ShaderReplacer.Replace(tatteredHelm.Prefab);

        ItemDrop.ItemData tatteredHelm_ItemData = tatteredHelm.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr tatteredHelm_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        tatteredHelm_StatEffect.name = "bmr_tatteredhelm";

        ConfigSetup._tatteredHelmEitr.SettingChanged += (_, __) => tatteredHelm_StatEffect.SetEitr(ConfigSetup._tatteredHelmEitr.Value);
        tatteredHelm_StatEffect.SetEitr(ConfigSetup._tatteredHelmEitr.Value);

        tatteredHelm_ItemData.m_shared.m_equipStatusEffect = tatteredHelm_StatEffect;
        #endregion BMR_TatteredHelm

        #region BMR_TatteredLegs
        // The tattered legs use the same material amounts as the chest, with BoneFragments in
        // place of AncientSeed.
        Item tatteredLegs = new(_magicBundle, "BMR_TatteredLegs");
        tatteredLegs.Crafting.Add(CraftingTable.Workbench, 1);
        tatteredLegs.RequiredItems.Add("BoneFragments", 4);
        tatteredLegs.RequiredItems.Add("DeerHide", 8);
        tatteredLegs.RequiredItems.Add("LeatherScraps", 14);
        tatteredLegs.RequiredItems.Add("Resin", 6);
        tatteredLegs.RequiredUpgradeItems.Add("DeerHide", 4);
        tatteredLegs.RequiredUpgradeItems.Add("LeatherScraps", 7);
        tatteredLegs.RequiredUpgradeItems.Add("Resin", 3);
        tatteredLegs.Configurable = Configurability.Full;
        ShaderReplacer.Replace(tatteredLegs.Prefab);

        ItemDrop.ItemData tatteredLegs_ItemData = tatteredLegs.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr tatteredLegs_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        tatteredLegs_StatEffect.name = "bmr_tatteredlegs";

        ConfigSetup._tatteredLegsEitr.SettingChanged += (_, __) => tatteredLegs_StatEffect.SetEitr(ConfigSetup._tatteredLegsEitr.Value);
        tatteredLegs_StatEffect.SetEitr(ConfigSetup._tatteredLegsEitr.Value);

        tatteredLegs_ItemData.m_shared.m_equipStatusEffect = tatteredLegs_StatEffect;
        #endregion BMR_TatteredLegs

        #region BMR_SorcerersCape
        // The sorcerer set moves to TrollHide and Blueberries. Its cape upgrade costs 6 TrollHide
        // against 8 in the base recipe, not half.
        Item sorcerersCape = new(_magicBundle, "BMR_SorcerersCape");
        sorcerersCape.Crafting.Add(CraftingTable.Workbench, 1);
        sorcerersCape.RequiredItems.Add("WolfHairBundle", 4);
        sorcerersCape.RequiredItems.Add("Feathers", 32);
        sorcerersCape.RequiredItems.Add("TrollHide", 8);
        sorcerersCape.RequiredItems.Add("Blueberries", 12);
        sorcerersCape.RequiredUpgradeItems.Add("Feathers", 16);
        sorcerersCape.RequiredUpgradeItems.Add("TrollHide", 6);
        sorcerersCape.RequiredUpgradeItems.Add("Blueberries", 6);
        sorcerersCape.Configurable = Configurability.Full;
        ShaderReplacer.Replace(sorcerersCape.Prefab);

        ItemDrop.ItemData sorcerersCape_ItemData = sorcerersCape.Prefab.GetComponent<ItemDrop>().m_itemData;

        // The sorcerer's cape uses SlowFallAndEitr instead of AddEitr. It still exposes the same
        // SetEitr method, so the config hook works unchanged.
        SlowFallAndEitr sorcerersCape_StatEffect = ScriptableObject.CreateInstance<SlowFallAndEitr>();
        sorcerersCape_StatEffect.name = "bmr_sorcererscape";

        ConfigSetup._sorcerersCapeEitr.SettingChanged += (_, __) => sorcerersCape_StatEffect.SetEitr(ConfigSetup._sorcerersCapeEitr.Value);
        sorcerersCape_StatEffect.SetEitr(ConfigSetup._sorcerersCapeEitr.Value);

        sorcerersCape_ItemData.m_shared.m_equipStatusEffect = sorcerersCape_StatEffect;
        #endregion BMR_SorcerersCape

        #region BMR_SorcerersHat
        // The hat's base recipe needs a single TrophyLeech and a single Feathers. Only TrollHide
        // and Blueberries return in the upgrade, halved.
        Item sorcerersHat = new(_magicBundle, "BMR_SorcerersHat");
        sorcerersHat.Crafting.Add(CraftingTable.Workbench, 1);
        sorcerersHat.RequiredItems.Add("TrophyLeech", 1);
        sorcerersHat.RequiredItems.Add("Feathers", 1);
        sorcerersHat.RequiredItems.Add("TrollHide", 6);
        sorcerersHat.RequiredItems.Add("Blueberries", 10);
        sorcerersHat.RequiredUpgradeItems.Add("TrollHide", 3);
        sorcerersHat.RequiredUpgradeItems.Add("Blueberries", 5);
        sorcerersHat.Configurable = Configurability.Full;
        ShaderReplacer.Replace(sorcerersHat.Prefab);

        ItemDrop.ItemData sorcerersHat_ItemData = sorcerersHat.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr sorcerersHat_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        sorcerersHat_StatEffect.name = "bmr_sorcerershat";

        ConfigSetup._sorcerersHatEitr.SettingChanged += (_, __) => sorcerersHat_StatEffect.SetEitr(ConfigSetup._sorcerersHatEitr.Value);
        sorcerersHat_StatEffect.SetEitr(ConfigSetup._sorcerersHatEitr.Value);

        sorcerersHat_ItemData.m_shared.m_equipStatusEffect = sorcerersHat_StatEffect;
        #endregion BMR_SorcerersHat

        #region BMR_SorcerersTrousers
        // Trousers: 6 WolfPelt and 2 Root in the base recipe. Root drops to 1 per upgrade, and
        // WolfPelt is a base-only cost.
        Item sorcerersTrousers = new(_magicBundle, "BMR_SorcerersTrousers");
        sorcerersTrousers.Crafting.Add(CraftingTable.Workbench, 1);
        sorcerersTrousers.RequiredItems.Add("WolfPelt", 6);
        sorcerersTrousers.RequiredItems.Add("Root", 2);
        sorcerersTrousers.RequiredItems.Add("TrollHide", 12);
        sorcerersTrousers.RequiredItems.Add("Blueberries", 14);
        sorcerersTrousers.RequiredUpgradeItems.Add("Root", 1);
        sorcerersTrousers.RequiredUpgradeItems.Add("TrollHide", 6);
        sorcerersTrousers.RequiredUpgradeItems.Add("Blueberries", 7);
        sorcerersTrousers.Configurable = Configurability.Full;
        ShaderReplacer.Replace(sorcerersTrousers.Prefab);

        ItemDrop.ItemData sorcerersTrousers_ItemData = sorcerersTrousers.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr sorcerersTrousers_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        sorcerersTrousers_StatEffect.name = "bmr_sorcererstrousers";

        ConfigSetup._sorcerersTrousersEitr.SettingChanged += (_, __) => sorcerersTrousers_StatEffect.SetEitr(ConfigSetup._sorcerersTrousersEitr.Value);
        sorcerersTrousers_StatEffect.SetEitr(ConfigSetup._sorcerersTrousersEitr.Value);

        sorcerersTrousers_ItemData.m_shared.m_equipStatusEffect = sorcerersTrousers_StatEffect;
        #endregion BMR_SorcerersTrousers

        #region BMR_SorcerersTunic
        // Tunic: Guck is base-only, while Root, WolfPelt and Blueberries are halved for upgrades.
        Item sorcerersTunic = new(_magicBundle, "BMR_SorcerersTunic");
        sorcerersTunic.Crafting.Add(CraftingTable.Workbench, 1);
        sorcerersTunic.RequiredItems.Add("Guck", 14);
        sorcerersTunic.RequiredItems.Add("Root", 2);
        sorcerersTunic.RequiredItems.Add("WolfPelt", 12);
        sorcerersTunic.RequiredItems.Add("Blueberries", 14);
        sorcerersTunic.RequiredUpgradeItems.Add("Root", 1);
        sorcerersTunic.RequiredUpgradeItems.Add("WolfPelt", 6);
        sorcerersTunic.RequiredUpgradeItems.Add("Blueberries", 7);
        sorcerersTunic.Configurable = Configurability.Full;
        ShaderReplacer.Replace(sorcerersTunic.Prefab);

        ItemDrop.ItemData sorcerersTunic_ItemData = sorcerersTunic.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr sorcerersTunic_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        sorcerersTunic_StatEffect.name = "bmr_sorcererstunic";

        ConfigSetup._sorcerersTunicEitr.SettingChanged += (_, __) => sorcerersTunic_StatEffect.SetEitr(ConfigSetup._sorcerersTunicEitr.Value);
        sorcerersTunic_StatEffect.SetEitr(ConfigSetup._sorcerersTunicEitr.Value);

        sorcerersTunic_ItemData.m_shared.m_equipStatusEffect = sorcerersTunic_StatEffect;
        #endregion BMR_SorcerersTunic

        #region BMR_WarlocksCape
        // The warlock set uses Chain, LoxPelt and LinenThread. Chain appears only in base recipes.
        Item warlocksCape = new(_magicBundle, "BMR_WarlocksCape");
        warlocksCape.Crafting.Add(CraftingTable.Workbench, 1);
        warlocksCape.RequiredItems.Add("Chain", 2);
        warlocksCape.RequiredItems.Add("LoxPelt", 24);
        warlocksCape.RequiredItems.Add("JuteRed", 8);
        warlocksCape.RequiredItems.Add("LinenThread", 6);
        warlocksCape.RequiredUpgradeItems.Add("LoxPelt", 12);
        warlocksCape.RequiredUpgradeItems.Add("JuteRed", 4);
        warlocksCape.RequiredUpgradeItems.Add("LinenThread", 3);
        warlocksCape.Configurable = Configurability.Full;
        ShaderReplacer.Replace(warlocksCape.Prefab);

        ItemDrop.ItemData warlocksCape_ItemData = warlocksCape.Prefab.GetComponent<ItemDrop>().m_itemData;

        // The second cape to use SlowFallAndEitr. The warlock hood, pants and vest go back to
        // AddEitr.
        SlowFallAndEitr warlocksCape_StatEffect = ScriptableObject.CreateInstance<SlowFallAndEitr>();
        warlocksCape_StatEffect.name = "bmr_warlockscape";

        ConfigSetup._warlocksCapeEitr.SettingChanged += (_, __) => warlocksCape_StatEffect.SetEitr(ConfigSetup._warlocksCapeEitr.Value);
        warlocksCape_StatEffect.SetEitr(ConfigSetup._warlocksCapeEitr.Value);

        warlocksCape_ItemData.m_shared.m_equipStatusEffect = warlocksCape_StatEffect;
        #endregion BMR_WarlocksCape

        #region BMR_WarlocksHood
        // Hood: 8 LoxPelt, 12 ScaleHide and 6 LinenThread, each halved for an upgrade.
        Item warlocksHood = new(_magicBundle, "BMR_WarlocksHood");
        warlocksHood.Crafting.Add(CraftingTable.Workbench, 1);
        warlocksHood.RequiredItems.Add("Chain", 2);
        warlocksHood.RequiredItems.Add("LoxPelt", 8);
        warlocksHood.RequiredItems.Add("ScaleHide", 12);
        warlocksHood.RequiredItems.Add("LinenThread", 6);
        warlocksHood.RequiredUpgradeItems.Add("LoxPelt", 4);
        warlocksHood.RequiredUpgradeItems.Add("ScaleHide", 6);
        warlocksHood.RequiredUpgradeItems.Add("LinenThread", 3);
        warlocksHood.Configurable = Configurability.Full;
        ShaderReplacer.Replace(warlocksHood.Prefab);

        ItemDrop.ItemData warlocksHood_ItemData = warlocksHood.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr warlocksHood_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        warlocksHood_StatEffect.name = "bmr_warlockshood";

        ConfigSetup._warlocksHoodEitr.SettingChanged += (_, __) => warlocksHood_StatEffect.SetEitr(ConfigSetup._warlocksHoodEitr.Value);
        warlocksHood_StatEffect.SetEitr(ConfigSetup._warlocksHoodEitr.Value);

        warlocksHood_ItemData.m_shared.m_equipStatusEffect = warlocksHood_StatEffect;
        #endregion BMR_WarlocksHood

        #region BMR_WarlocksPants
        // Pants bring in Carapace, again halved on upgrade (18 becomes 9).
        Item warlocksPants = new(_magicBundle, "BMR_WarlocksPants");
        warlocksPants.Crafting.Add(CraftingTable.Workbench, 1);
        warlocksPants.RequiredItems.Add("Chain", 2);
        warlocksPants.RequiredItems.Add("LoxPelt", 26);
        warlocksPants.RequiredItems.Add("Carapace", 18);
        warlocksPants.RequiredItems.Add("LinenThread", 8);
        warlocksPants.RequiredUpgradeItems.Add("LoxPelt", 13);
        warlocksPants.RequiredUpgradeItems.Add("Carapace", 9);
        warlocksPants.RequiredUpgradeItems.Add("LinenThread", 4);
        warlocksPants.Configurable = Configurability.Full;
        ShaderReplacer.Replace(warlocksPants.Prefab);

        ItemDrop.ItemData warlocksPants_ItemData = warlocksPants.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr warlocksPants_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        warlocksPants_StatEffect.name = "bmr_warlockspants";

        ConfigSetup._warlocksPantsEitr.SettingChanged += (_, __) => warlocksPants_StatEffect.SetEitr(ConfigSetup._warlocksPantsEitr.Value);
        warlocksPants_StatEffect.SetEitr(ConfigSetup._warlocksPantsEitr.Value);

        warlocksPants_ItemData.m_shared.m_equipStatusEffect = warlocksPants_StatEffect;
        #endregion BMR_WarlocksPants

        #region BMR_WarlocksVest
        // Vest: 8 Mandible is the base-only cost. LoxPelt, ScaleHide and LinenThread halve to 18,
        // 11 and 6.
        Item warlocksVest = new(_magicBundle, "BMR_WarlocksVest");
        warlocksVest.Crafting.Add(CraftingTable.Workbench, 1);
        warlocksVest.RequiredItems.Add("Mandible", 8);
        warlocksVest.RequiredItems.Add("LoxPelt", 36);
        warlocksVest.RequiredItems.Add("ScaleHide", 22);
        warlocksVest.RequiredItems.Add("LinenThread", 12);
        warlocksVest.RequiredUpgradeItems.Add("LoxPelt", 18);
        warlocksVest.RequiredUpgradeItems.Add("ScaleHide", 11);
        warlocksVest.RequiredUpgradeItems.Add("LinenThread", 6);
        warlocksVest.Configurable = Configurability.Full;
        ShaderReplacer.Replace(warlocksVest.Prefab);

        ItemDrop.ItemData warlocksVest_ItemData = warlocksVest.Prefab.GetComponent<ItemDrop>().m_itemData;

        AddEitr warlocksVest_StatEffect = ScriptableObject.CreateInstance<AddEitr>();
        warlocksVest_StatEffect.name = "bmr_warlocksvest";

        ConfigSetup._warlocksVestEitr.SettingChanged += (_, __) => warlocksVest_StatEffect.SetEitr(ConfigSetup._warlocksVestEitr.Value);
        warlocksVest_StatEffect.SetEitr(ConfigSetup._warlocksVestEitr.Value);

        warlocksVest_ItemData.m_shared.m_equipStatusEffect = warlocksVest_StatEffect;
        #endregion BMR_WarlocksVest
    }

    /// <summary>
    /// Registers the three paper grades that scroll recipes consume. Each grade is crafted at a
    /// rising spell table level in batches of 50 and passed to the shared paper stack-size setup.
    /// Papers get no Floater and no drop entries.
    /// </summary>
    private static void Papers()
    {
        #region BMR_PaperLow
        // Low paper is the ingredient for tier-1 scrolls and low summons, at table level 1.
        Item paperLow = new(_magicBundle, "BMR_PaperLow");
        paperLow.Crafting.Add("BMR_SpellTable", 1);
        // Fifty sheets per craft from 10 Wood and 2 Resin. One craft covers five of the 10-paper
        // scroll recipes, so each sheet costs 0.2 Wood and 0.04 Resin.
        paperLow.CraftAmount = 50;
        paperLow.RequiredItems.Add("Wood", 10);
        paperLow.RequiredItems.Add("Resin", 2);
        paperLow.Configurable = Configurability.Full;
        // All three paper grades share one stack-size setter in StatsSetup.
        StatsSetup.SetPaperMaxStackSize(paperLow.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PaperLow

        #region BMR_PaperHigh
        Item paperHigh = new(_magicBundle, "BMR_PaperHigh");
        // High paper needs table level 2 and swaps Wood for FineWood. It feeds tiers 3, 5 and 6
        // and most summon scrolls.
        paperHigh.Crafting.Add("BMR_SpellTable", 2);
        paperHigh.CraftAmount = 50;
        paperHigh.RequiredItems.Add("FineWood", 10);
        paperHigh.RequiredItems.Add("Resin", 2);
        paperHigh.Configurable = Configurability.Full;
        StatsSetup.SetPaperMaxStackSize(paperHigh.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PaperHigh

        #region BMR_PaperAncient
        Item paperAncient = new(_magicBundle, "BMR_PaperAncient");
        // Ancient paper needs table level 3. It is required only by the four level-3 unique
        // scrolls.
        paperAncient.Crafting.Add("BMR_SpellTable", 3);
        paperAncient.CraftAmount = 50;
        paperAncient.RequiredItems.Add("YggdrasilWood", 10);
        paperAncient.RequiredItems.Add("ElderBark", 10);
        // Sap is 1 per batch of 50, the smallest requirement in any paper recipe.
        paperAncient.RequiredItems.Add("Sap", 1);
        paperAncient.RequiredItems.Add("Eitr", 10);
        paperAncient.Configurable = Configurability.Full;
        StatsSetup.SetPaperMaxStackSize(paperAncient.Prefab.GetComponent<ItemDrop>().m_itemData);
        #endregion BMR_PaperAncient
    }

    /// <summary>
    /// Registers twenty-one summoning scrolls, each paired with a summon prefab. Every block uses
    /// 10 paper and 5 of a creature trophy (the bat uses other materials) and yields 10 scrolls.
    /// Each also adds a 0.15 single drop from the matching creature. None gets a per-spell stats
    /// call; each only passes through the shared scroll stack-size setup.
    /// </summary>
    private static void SummonSpells()
    {
        #region BMR_BoarScroll
        // The boar summon is a level-1 scroll made from low paper and the boar trophy.
        Item boarSummonScroll = new(_magicBundle, "BMR_BoarScroll");
        boarSummonScroll.Crafting.Add("BMR_SpellTable", 1);
        boarSummonScroll.CraftAmount = 10;
        boarSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        // Five trophies per craft of 10 means each summon scroll costs half a trophy.
        boarSummonScroll.RequiredItems.Add("TrophyBoar", 5);
        // Summon scrolls drop only from their own creature, with no boss entry, unlike the
        // elemental tiers.
        boarSummonScroll.DropsFrom.Add("Boar", 0.15f, 1, 1, true);
        boarSummonScroll.Configurable = Configurability.Full;
        boarSummonScroll.Prefab.AddEffect();
        // Summon scrolls use the shared stack-size setter instead of a per-spell stats method.
        // That makes the summon's prefab, not the scroll's stats, the main per-spell data.
        StatsSetup.SetScrollsMaxStackSize(boarSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        // The summon prefab is registered after the scroll, and the return value is not kept.
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_boar");
        #endregion BMR_BoarScroll

        #region BMR_NeckScroll
        // The neck summon matches the boar block apart from the trophy and drop creature.
        Item neckSummonScroll = new(_magicBundle, "BMR_NeckScroll");
        neckSummonScroll.Crafting.Add("BMR_SpellTable", 1);
        neckSummonScroll.CraftAmount = 10;
        neckSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        neckSummonScroll.RequiredItems.Add("TrophyNeck", 5);
        neckSummonScroll.DropsFrom.Add("Neck", 0.15f, 1, 1, true);
        neckSummonScroll.Configurable = Configurability.Full;
        neckSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(neckSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_neck");
        #endregion BMR_NeckScroll

        #region BMR_GreydwarfSpell
        Item greydwarfSummonScroll = new(_magicBundle, "BMR_GreydwarfScroll");
        greydwarfSummonScroll.Crafting.Add("BMR_SpellTable", 1);
        greydwarfSummonScroll.CraftAmount = 10;
        greydwarfSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        greydwarfSummonScroll.RequiredItems.Add("TrophyGreydwarf", 5);
        greydwarfSummonScroll.DropsFrom.Add("Greydwarf", 0.15f, 1, 1, true);
        greydwarfSummonScroll.Configurable = Configurability.Full;
        greydwarfSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(greydwarfSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_greydwarf");
        #endregion BMR_GreydwarfSpell

        #region BMR_GreydwarfEliteSpell
        // The first summon to need table level 2 and high paper, with TrophyGreydwarfBrute as the
        // trophy.
        Item greydwarfEliteSummonScroll = new(_magicBundle, "BMR_GreydwarfEliteScroll");
        greydwarfEliteSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        greydwarfEliteSummonScroll.CraftAmount = 10;
        greydwarfEliteSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        greydwarfEliteSummonScroll.RequiredItems.Add("TrophyGreydwarfBrute", 5);
        greydwarfEliteSummonScroll.DropsFrom.Add("Greydwarf_Elite", 0.15f, 1, 1, true);
        greydwarfEliteSummonScroll.Configurable = Configurability.Full;
        greydwarfEliteSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(greydwarfEliteSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_greydwarfelite");
        #endregion BMR_GreydwarfEliteSpell

        #region BMR_SkeletonSpell
        Item skeletonSummonScroll = new(_magicBundle, "BMR_SkeletonScroll");
        skeletonSummonScroll.Crafting.Add("BMR_SpellTable", 1);
        skeletonSummonScroll.CraftAmount = 10;
        skeletonSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        skeletonSummonScroll.RequiredItems.Add("TrophySkeleton", 5);
        skeletonSummonScroll.DropsFrom.Add("Skeleton", 0.15f, 1, 1, true);
        skeletonSummonScroll.Configurable = Configurability.Full;
        skeletonSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(skeletonSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_skeleton");
        #endregion BMR_SkeletonSpell

        #region BMR_TrollSpell
        Item trollSummonScroll = new(_magicBundle, "BMR_TrollScroll");
        trollSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        trollSummonScroll.CraftAmount = 10;
        trollSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        trollSummonScroll.RequiredItems.Add("TrophyFrostTroll", 5);
        trollSummonScroll.DropsFrom.Add("Troll", 0.15f, 1, 1, true);
        trollSummonScroll.Configurable = Configurability.Full;
        trollSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(trollSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_troll");
        #endregion BMR_TrollSpell

        #region BMR_DraugrMeleeSpell
        // The melee draugr summon needs table level 2 yet uses low paper.
        Item draugrMeleeSummonScroll = new(_magicBundle, "BMR_DraugrScroll");
        draugrMeleeSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        draugrMeleeSummonScroll.CraftAmount = 10;
        draugrMeleeSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        draugrMeleeSummonScroll.RequiredItems.Add("TrophyDraugr", 5);
        draugrMeleeSummonScroll.DropsFrom.Add("Draugr", 0.15f, 1, 1, true);
        draugrMeleeSummonScroll.Configurable = Configurability.Full;
        draugrMeleeSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(draugrMeleeSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_draugr");
        #endregion BMR_DraugrMeleeSpell

        #region BMR_DraugrRangeSpell
        Item draugrRangeSummonScroll = new(_magicBundle, "BMR_DraugrRangeScroll");
        draugrRangeSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        draugrRangeSummonScroll.CraftAmount = 10;
        draugrRangeSummonScroll.RequiredItems.Add("BMR_PaperLow", 10);
        // Both draugr summon recipes require 5 TrophyDraugr. They differ only in the drop creature
        // and summon prefab.
        draugrRangeSummonScroll.RequiredItems.Add("TrophyDraugr", 5);
        draugrRangeSummonScroll.DropsFrom.Add("Draugr_Ranged", 0.15f, 1, 1, true);
        draugrRangeSummonScroll.Configurable = Configurability.Full;
        draugrRangeSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(draugrRangeSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_draugrrange");
        #endregion BMR_DraugrRangeSpell

        #region BMR_AbominationSpell
        Item abominationSummonScroll = new(_magicBundle, "BMR_AbominationScroll");
        abominationSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        abominationSummonScroll.CraftAmount = 10;
        abominationSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        abominationSummonScroll.RequiredItems.Add("TrophyAbomination", 5);
        abominationSummonScroll.DropsFrom.Add("Abomination", 0.15f, 1, 1, true);
        abominationSummonScroll.Configurable = Configurability.Full;
        abominationSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(abominationSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_abomination");
        #endregion BMR_AbominationSpell

        #region BMR_WolfSpell
        Item wolfSummonScroll = new(_magicBundle, "BMR_WolfScroll");
        wolfSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        wolfSummonScroll.CraftAmount = 10;
        wolfSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        wolfSummonScroll.RequiredItems.Add("TrophyWolf", 5);
        wolfSummonScroll.DropsFrom.Add("Wolf", 0.15f, 1, 1, true);
        wolfSummonScroll.Configurable = Configurability.Full;
        wolfSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(wolfSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_wolf");
        #endregion BMR_WolfSpell

        #region BMR_HatchlingSpell
        Item hatchlingSummonScroll = new(_magicBundle, "BMR_HatchlingScroll");
        hatchlingSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        hatchlingSummonScroll.CraftAmount = 10;
        hatchlingSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        hatchlingSummonScroll.RequiredItems.Add("TrophyHatchling", 5);
        hatchlingSummonScroll.DropsFrom.Add("Hatchling", 0.15f, 1, 1, true);
        hatchlingSummonScroll.Configurable = Configurability.Full;
        hatchlingSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(hatchlingSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_hatchling");
        #endregion BMR_HatchlingSpell

        #region BMR_UlvSpell
        Item ulvSummonScroll = new(_magicBundle, "BMR_UlvScroll");
        ulvSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        ulvSummonScroll.CraftAmount = 10;
        ulvSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        ulvSummonScroll.RequiredItems.Add("TrophyUlv", 5);
        ulvSummonScroll.DropsFrom.Add("Ulv", 0.15f, 1, 1, true);
        ulvSummonScroll.Configurable = Configurability.Full;
        ulvSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(ulvSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_ulv");
        #endregion BMR_UlvSpell

        #region BMR_StoneGolemSpell
        // The item prefab name here is "BMR_StoneGolem", without the "Scroll" suffix the other
        // summons use. Any recipe or lookup must use this exact string.
        Item stonegolemSummonScroll = new(_magicBundle, "BMR_StoneGolem");
        stonegolemSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        stonegolemSummonScroll.CraftAmount = 10;
        stonegolemSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        stonegolemSummonScroll.RequiredItems.Add("TrophySGolem", 5);
        stonegolemSummonScroll.DropsFrom.Add("StoneGolem", 0.15f, 1, 1, true);
        stonegolemSummonScroll.Configurable = Configurability.Full;
        stonegolemSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(stonegolemSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_stonegolem");
        #endregion BMR_StoneGolemSpell

        #region BMR_FenringCultistSpell
        Item fenringcultistSummonScroll = new(_magicBundle, "BMR_FenringCultistScroll");
        fenringcultistSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        fenringcultistSummonScroll.CraftAmount = 10;
        fenringcultistSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        fenringcultistSummonScroll.RequiredItems.Add("TrophyCultist", 5);
        fenringcultistSummonScroll.DropsFrom.Add("Fenring_Cultist", 0.15f, 1, 1, true);
        fenringcultistSummonScroll.Configurable = Configurability.Full;
        fenringcultistSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(fenringcultistSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_fenringcultist");
        #endregion BMR_FenringCultistSpell

        #region BMR_BatSpell
        // The bat summon is the only summon that needs no trophy. Bloodbag and Pukeberries take
        // its place.
        Item batSummonScroll = new(_magicBundle, "BMR_BatScroll");
        batSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        batSummonScroll.CraftAmount = 10;
        batSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        batSummonScroll.RequiredItems.Add("Bloodbag", 5);
        batSummonScroll.RequiredItems.Add("Pukeberries", 5);
        batSummonScroll.DropsFrom.Add("Bat", 0.15f, 1, 1, true);
        batSummonScroll.Configurable = Configurability.Full;
        batSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(batSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_bat");
        #endregion BMR_BatSpell

        #region BMR_LoxSpell
        Item loxSummonScroll = new(_magicBundle, "BMR_LoxScroll");
        loxSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        loxSummonScroll.CraftAmount = 10;
        loxSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        loxSummonScroll.RequiredItems.Add("TrophyLox", 5);
        loxSummonScroll.DropsFrom.Add("Lox", 0.15f, 1, 1, true);
        loxSummonScroll.Configurable = Configurability.Full;
        loxSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(loxSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_lox");
        #endregion BMR_LoxSpell

        #region BMR_GoblinSpell
        Item goblinSummonScroll = new(_magicBundle, "BMR_GoblinScroll");
        goblinSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        goblinSummonScroll.CraftAmount = 10;
        goblinSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        goblinSummonScroll.RequiredItems.Add("TrophyGoblin", 5);
        goblinSummonScroll.DropsFrom.Add("Goblin", 0.15f, 1, 1, true);
        goblinSummonScroll.Configurable = Configurability.Full;
        goblinSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(goblinSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_goblin");
        #endregion BMR_GoblinSpell

        #region BMR_GoblinArcherSpell
        // The goblin archer recipe needs TrophyGoblin, the same trophy as the plain goblin summon.
        Item goblinArcherSummonScroll = new(_magicBundle, "BMR_GoblinArcherScroll");
        goblinArcherSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        goblinArcherSummonScroll.CraftAmount = 10;
        goblinArcherSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        goblinArcherSummonScroll.RequiredItems.Add("TrophyGoblin", 5);
        goblinArcherSummonScroll.DropsFrom.Add("GoblinArcher", 0.15f, 1, 1, true);
        goblinArcherSummonScroll.Configurable = Configurability.Full;
        goblinArcherSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(goblinArcherSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_goblinarcher");
        #endregion BMR_GoblinArcherSpell

        #region BMR_GoblinBruteSpell
        Item goblinBruteSummonScroll = new(_magicBundle, "BMR_GoblinBruteScroll");
        goblinBruteSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        goblinBruteSummonScroll.CraftAmount = 10;
        goblinBruteSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        goblinBruteSummonScroll.RequiredItems.Add("TrophyGoblinBrute", 5);
        goblinBruteSummonScroll.DropsFrom.Add("GoblinBrute", 0.15f, 1, 1, true);
        goblinBruteSummonScroll.Configurable = Configurability.Full;
        goblinBruteSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(goblinBruteSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_goblinbrute");
        #endregion BMR_GoblinBruteSpell

        #region BMR_DeathsquitoSpell
        Item deathsquitoSummonScroll = new(_magicBundle, "BMR_DeathsquitoScroll");
        deathsquitoSummonScroll.Crafting.Add("BMR_SpellTable", 2);
        deathsquitoSummonScroll.CraftAmount = 10;
        deathsquitoSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        deathsquitoSummonScroll.RequiredItems.Add("TrophyDeathsquito", 5);
        deathsquitoSummonScroll.DropsFrom.Add("Deathsquito", 0.15f, 1, 1, true);
        deathsquitoSummonScroll.Configurable = Configurability.Full;
        deathsquitoSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(deathsquitoSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_deathsquito");
        #endregion BMR_DeathsquitoSpell

        #region BMR_SeekerSpell
        // The two seeker summons are the only summon scrolls that need table level 3.
        Item seekerSummonScroll = new(_magicBundle, "BMR_SeekerScroll");
        seekerSummonScroll.Crafting.Add("BMR_SpellTable", 3);
        seekerSummonScroll.CraftAmount = 10;
        seekerSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        seekerSummonScroll.RequiredItems.Add("TrophySeeker", 5);
        seekerSummonScroll.DropsFrom.Add("Seeker", 0.15f, 1, 1, true);
        seekerSummonScroll.Configurable = Configurability.Full;
        seekerSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(seekerSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_seeker");
        #endregion BMR_SeekerSpell

        #region BMR_SeekerBruteSpell
        Item seekerBruteSummonScroll = new(_magicBundle, "BMR_SeekerBruteScroll");
        seekerBruteSummonScroll.Crafting.Add("BMR_SpellTable", 3);
        seekerBruteSummonScroll.CraftAmount = 10;
        seekerBruteSummonScroll.RequiredItems.Add("BMR_PaperHigh", 10);
        seekerBruteSummonScroll.RequiredItems.Add("TrophySeekerBrute", 5);
        seekerBruteSummonScroll.DropsFrom.Add("SeekerBrute", 0.15f, 1, 1, true);
        seekerBruteSummonScroll.Configurable = Configurability.Full;
        seekerBruteSummonScroll.Prefab.AddEffect();
        StatsSetup.SetScrollsMaxStackSize(seekerBruteSummonScroll.Prefab.GetComponent<ItemDrop>().m_itemData);
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_scrollsummon_seekerbrute");
        #endregion BMR_SeekerBruteSpell
    }

    /// <summary>
    /// Registers 23 effect prefabs by name, covering hit visuals, sounds and an AOE. Every return
    /// value is discarded, so registration is the only effect. Nothing in this class references
    /// these names.
    /// </summary>
    private static void Effects()
    {
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_EikthyrsStaff_Lightning_AOE");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_fx_block_camshake");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_fx_DvergerMage_Ice_hit");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_Fx_EikthyrsStaff_Lightning_Hit");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_fx_goblinking_meteor_hit");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_Fx_PoisonStaff_Explosion");
        PrefabManager.RegisterPrefab(_magicBundle, "BMR_Fx_SurtlingStaff_Explosion");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_Sfx_ArcticStaff_Ice_Destroyed");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_Sfx_ArcticStaff_Ice_Hit");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_bomb_throw");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_build_hammer_wood");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_Sfx_Dragon_Coldball_Explode");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_gui_craftitem_workbench");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_gui_craftitem_workbench_end");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_wood_blocked");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_sfx_wood_destroyed");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_Vfx_ArcticStaff_Ice_Hit_2");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_Vfx_ArcticStaff_Iceblocker_Destroyed");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_vfx_blob_attack");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_vfx_blocked");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_vfx_dragon_ice_hit");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_vfx_Place_workbench");
        PrefabManager.RegisterPrefab(_magicBundle, "bmr_vfx_SawDust");
    }

    /// <summary>
    /// Extension helper called as Prefab.AddEffect() on scrolls and essences. Despite its name, its
    /// only effect is to ensure the prefab carries Valheim's Floater component. It leaves an
    /// existing Floater untouched and changes nothing else on the object.
    /// </summary>
    private static void AddEffect(this GameObject gameObject)
    {
        // Unity's overloaded boolean test treats a missing component as false, so a Floater is
        // added only when none exists. Repeated calls on the same prefab therefore never stack a
        // second Floater.
        if (!gameObject.GetComponent<Floater>())
        {
            gameObject.AddComponent<Floater>();
        }
    }
}
