/*
 * After ZNetScene.Awake completes, builds the summon and then runs summon setup against that same
 * scene instance.
 */
using HarmonyLib;

namespace MagicRevamp.Patches
{
    [HarmonyPatch]
    public class ZNetScenePatch
    {
        [HarmonyPostfix]
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        static void Awake_Postfix(ZNetScene __instance)
        {
            Functions.SummonHelper.CreateSummon(__instance);
            Functions.SummonSetups.Init(__instance);
        }
    }
}
