/*
 * Applies the mod's item settings whenever an ItemDrop wakes in the main scene. The item's shared
 * name selects, by exact match, one StatsSetup method for each known scroll: six tiers each of
 * fire, ice, lightning and poison, plus four named spells. After that, substring checks on the
 * same name set the maximum stack size for papers, scrolls and essences. These checks run for any
 * name containing a prefix, including scroll names that have no stats case.
 */
using HarmonyLib;
using MagicRevamp.Functions;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MagicRevamp.Patches
{
    [HarmonyPatch(typeof(ItemDrop), "Awake")]
    public class ItemDropPatch
    {
        private static void Postfix(ItemDrop __instance)
        {
            // Drops created in any scene other than the one named main are left as loaded.
            if (SceneManager.GetActiveScene().name != "main")
            {
                return;
            }

            // A missing instance is skipped before its item data is read.
            if (__instance == null)
            {
                return;
            }

            // The match is exact and case-sensitive: a name that differs in any character, such as
            // a seventh tier, hits no case and keeps its prefab stats.
            switch (__instance.m_itemData.m_shared.m_name)
            {
                case "$bmr_scroll_fire1":
                    // Each case hands the drop's ItemData to exactly one setup method and breaks,
                    // so no two stat setups run for the same drop.
                    StatsSetup.FireScroll1(__instance.m_itemData);
                    break;
                case "$bmr_scroll_fire2":
                    StatsSetup.FireScroll2(__instance.m_itemData);
                    break;
                case "$bmr_scroll_fire3":
                    StatsSetup.FireScroll3(__instance.m_itemData);
                    break;
                case "$bmr_scroll_fire4":
                    StatsSetup.FireScroll4(__instance.m_itemData);
                    break;
                case "$bmr_scroll_fire5":
                    StatsSetup.FireScroll5(__instance.m_itemData);
                    break;
                case "$bmr_scroll_fire6":
                    StatsSetup.FireScroll6(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice1":
                    StatsSetup.IceScroll1(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice2":
                    StatsSetup.IceScroll2(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice3":
                    StatsSetup.IceScroll3(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice4":
                    StatsSetup.IceScroll4(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice5":
                    StatsSetup.IceScroll5(__instance.m_itemData);
                    break;
                case "$bmr_scroll_ice6":
                    StatsSetup.IceScroll6(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning1":
                    StatsSetup.LightningScroll1(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning2":
                    StatsSetup.LightningScroll2(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning3":
                    StatsSetup.LightningScroll3(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning4":
                    StatsSetup.LightningScroll4(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning5":
                    StatsSetup.LightningScroll5(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightning6":
                    StatsSetup.LightningScroll6(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison1":
                    StatsSetup.PoisonScroll1(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison2":
                    StatsSetup.PoisonScroll2(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison3":
                    StatsSetup.PoisonScroll3(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison4":
                    StatsSetup.PoisonScroll4(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison5":
                    StatsSetup.PoisonScroll5(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poison6":
                    StatsSetup.PoisonScroll6(__instance.m_itemData);
                    break;
                // The four named spells have their own setup methods instead of a numbered tier.
                case "$bmr_scroll_frostspike":
                    StatsSetup.FrostSpike(__instance.m_itemData);
                    break;
                case "$bmr_scroll_lightningstorm":
                    StatsSetup.LightningStorm(__instance.m_itemData);
                    break;
                case "$bmr_scroll_meteor":
                    StatsSetup.Meteor(__instance.m_itemData);
                    break;
                case "$bmr_scroll_poisonmist":
                    StatsSetup.PoisonMist(__instance.m_itemData);
                    break;
            }
            // The prefix checks are independent ifs, not else-ifs, so a name containing more than
            // one prefix gets each matching stack size applied in this order, with essences last.
            string name = __instance.m_itemData.m_shared.m_name;
            // Contains rather than StartsWith, so the prefix may appear anywhere in the name; for
            // example, $bmr_scroll_meteor gets Meteor stats from the switch and then the scroll
            // stack size below.
            if (name.Contains("$bmr_paper_"))
            {
                StatsSetup.SetPaperMaxStackSize(__instance.m_itemData);
            }
            if (name.Contains("$bmr_scroll_"))
            {
                StatsSetup.SetScrollsMaxStackSize(__instance.m_itemData);
            }
            if (name.Contains("$bmr_essence_"))
            {
                StatsSetup.SetEssencesMaxStackSize(__instance.m_itemData);
            }
        }
    }

}
