/*
 * Raises the eitr total that Player.GetTotalFoodValue reports by adding a configured bonus for
 * each armor status effect the player currently has. A Harmony postfix runs after the original
 * method has computed its totals and edits the eitr result in place. The bonus amounts are read
 * from the plugin's config entries on every call.
 */
using HarmonyLib;

namespace MagicRevamp.Patches
{
    [HarmonyPatch]
    public class PlayerPatch
    {
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Player), nameof(Player.GetTotalFoodValue))]
        static void GetTotalFoodValue_Postfix(ref Player __instance, ref float eitr)
        {
            // With no instance nothing is added, and the original total stands unchanged.
            if (__instance == null) return;

            // Each check is independent, so bonuses stack: with the tattered cape and chest
            // effects active and configured at 10 and 15, eitr rises by 25.
            if (__instance.GetSEMan().HaveStatusEffect("bmr_tatteredcape"))
            {
                eitr += Functions.ConfigSetup._tatteredCapeEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_tatteredchest"))
            {
                eitr += Functions.ConfigSetup._tatteredChestEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_tatteredhelm"))
            {
                eitr += Functions.ConfigSetup._tatteredHelmEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_tatteredlegs"))
            {
                eitr += Functions.ConfigSetup._tatteredLegsEitr.Value;
            }

            // A missing effect adds nothing, so a bare player keeps the food-only value.
            if (__instance.GetSEMan().HaveStatusEffect("bmr_sorcererscape"))
            {
                eitr += Functions.ConfigSetup._sorcerersCapeEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_sorcerershat"))
            {
                eitr += Functions.ConfigSetup._sorcerersHatEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_sorcererstrousers"))
            {
                eitr += Functions.ConfigSetup._sorcerersTrousersEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_sorcererstunic"))
            {
                eitr += Functions.ConfigSetup._sorcerersTunicEitr.Value;
            }

            if (__instance.GetSEMan().HaveStatusEffect("bmr_warlockscape"))
            {
                eitr += Functions.ConfigSetup._warlocksCapeEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_warlockshood"))
            {
                eitr += Functions.ConfigSetup._warlocksHoodEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_warlockspants"))
            {
                eitr += Functions.ConfigSetup._warlocksPantsEitr.Value;
            }
            if (__instance.GetSEMan().HaveStatusEffect("bmr_warlocksvest"))
            {
                eitr += Functions.ConfigSetup._warlocksVestEitr.Value;
            }
        }
    }
}
