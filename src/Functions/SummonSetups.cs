/*
 * Wires each summon scroll to its creature: Init walks a table of 22 scroll and summon prefab
 * names, looks both up by name in the given scene and makes the summon the only prefab the
 * scroll's SpawnAbility spawns. Both prefabs of every row must already be registered in that scene
 * when Init runs, because both lookups are used directly.
 */
namespace MagicRevamp.Functions;

/// <summary>
/// Points each summon scroll's spawner at the summon that SummonHelper.CreateSummon has just
/// registered in the same scene, so that casting the scroll spawns that summon.
/// </summary>
public static class SummonSetups
{
    /// <summary>
    /// Each row holds the scroll prefab name in column 0 and the summon prefab name in column 1; a
    /// new summon needs one new row.
    /// </summary>
    private static readonly string[,] Summons =
    {
        { "bmr_scrollsummon_boar", "BMR_SummonBoar" },
        { "bmr_scrollsummon_neck", "BMR_SummonNeck" },
        { "bmr_scrollsummon_greydwarf", "BMR_SummonGreydwarf" },
        { "bmr_scrollsummon_greydwarfelite", "BMR_SummonGreydwarf_Elite" },
        { "bmr_scrollsummon_skeleton", "BMR_SummonSkeleton" },
        { "bmr_scrollsummon_troll", "BMR_SummonTroll" },
        { "bmr_scrollsummon_draugr", "BMR_SummonDraugr" },
        { "bmr_scrollsummon_draugrrange", "BMR_SummonDraugr_Ranged" },
        { "bmr_scrollsummon_abomination", "BMR_SummonAbomination" },
        { "bmr_scrollsummon_wolf", "BMR_SummonWolf" },
        { "bmr_scrollsummon_hatchling", "BMR_SummonHatchling" },
        { "bmr_scrollsummon_ulv", "BMR_SummonUlv" },
        { "bmr_scrollsummon_stonegolem", "BMR_SummonStoneGolem" },
        { "bmr_scrollsummon_fenringcultist", "BMR_SummonFenring_Cultist" },
        { "bmr_scrollsummon_bat", "BMR_SummonBat" },
        { "bmr_scrollsummon_lox", "BMR_SummonLox" },
        { "bmr_scrollsummon_goblin", "BMR_SummonGoblin" },
        { "bmr_scrollsummon_goblinarcher", "BMR_SummonGoblinArcher" },
        { "bmr_scrollsummon_goblinbrute", "BMR_SummonGoblinBrute" },
        { "bmr_scrollsummon_deathsquito", "BMR_SummonDeathsquito" },
        { "bmr_scrollsummon_seeker", "BMR_SummonSeeker" },
        { "bmr_scrollsummon_seekerbrute", "BMR_SummonSeekerBrute" },
    };

    public static void Init(ZNetScene zNetScene)
    {
        for (int i = 0; i < Summons.GetLength(0); i++)
        {
            SpawnAbility spawner = zNetScene.GetPrefab(Summons[i, 0]).GetComponent<SpawnAbility>();
            // Replaces the whole array, so any prefabs the scroll spawned before are dropped.
            spawner.m_spawnPrefab = new[] { zNetScene.GetPrefab(Summons[i, 1]) };
        }
    }
}
