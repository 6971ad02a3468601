// Stand-in for the game's "main" scene, started by the host: the vanilla prefabs that the plug-in
// names, then ZNetScene, ObjectDB, Hud and the other world services, and the local player.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class World
{
    private static readonly string[] s_creatures =
    {
        "Boar", "Neck", "Greydwarf", "Greydwarf_Elite", "Skeleton", "Troll", "Draugr", "Draugr_Ranged", "Abomination", "Wolf",
        "Hatchling", "Ulv", "StoneGolem", "Fenring_Cultist", "Bat", "Lox", "Goblin", "GoblinArcher", "GoblinBrute", "Deathsquito",
        "Seeker", "SeekerBrute", "Greydwarf_Shaman", "Draugr_Elite", "GoblinShaman", "Eikthyr", "gd_king", "Bonemass", "Dragon",
        "GoblinKing", "SeekerQueen", "Greyling", "SeekerBrood", "Deer", "Blob", "BlobElite", "BlobTar", "Tick", "Wraith",
    };

    private static readonly string[] s_tameable = { "Boar", "Wolf", "Lox" };
    private static readonly string[] s_effects = { "vfx_ghost_death", "sfx_ghost_death", "vfx_creature_soothed", "fx_skeleton_pet" };

    private static readonly string[] s_materials =
    {
        "Wood", "Resin", "Bronze", "FineWood", "BronzeNails", "Crystal", "Obsidian", "BlackMarble", "BlackMetal", "Eitr", "Carapace",
        "FreezeGland", "Mandible", "Bilebag", "AncientSeed", "GreydwarfEye", "SurtlingCore", "Coal", "Copper", "Iron", "Root",
        "ElderBark", "Silver", "WolfFang", "GoblinTotem", "Tar", "Honey", "Blueberries", "Raspberry", "Bloodbag", "Cloudberry",
        "RoyalJelly", "GiantBloodSack", "Thistle", "MushroomMagecap", "Guck", "Flax", "Ooze", "Barley", "BoneFragments", "DeerHide",
        "LeatherScraps", "Feathers", "WolfHairBundle", "TrollHide", "TrophyLeech", "WolfPelt", "Chain", "LoxPelt", "JuteRed",
        "LinenThread", "ScaleHide", "YggdrasilWood", "Sap", "TrophyBoar", "TrophyNeck", "TrophyGreydwarf", "TrophyGreydwarfBrute",
        "TrophySkeleton", "TrophyFrostTroll", "TrophyDraugr", "TrophyAbomination", "TrophyWolf", "TrophyHatchling", "TrophyUlv",
        "TrophySGolem", "TrophyCultist", "Pukeberries", "TrophyLox", "TrophyGoblin", "TrophyGoblinBrute", "TrophyDeathsquito",
        "TrophySeeker", "TrophySeekerBrute",
    };

    /// <summary>Loads the "main" scene, starts the world and spawns the local player at the spawn point.</summary>
    public static Player Start(Vector3 spawnPoint)
    {
        SceneManager.LoadScene("main");
        Shader creatureShader = Shader.Find("Custom/Creature");
        Shader lit = Shader.Find("Standard");

        // Every material here stacks to 50, whereas the game gives items their own stack sizes;
        // trophies, for example, stack to 20 there.
        var items = s_materials.Select(name => Item(name, ItemDrop.ItemData.ItemType.Material, 50)).ToList();
        GameObject hammer = Item("Hammer", ItemDrop.ItemData.ItemType.Tool, 1);
        hammer.GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces = hammer.AddComponent<PieceTable>();
        GameObject unarmed = Item("PlayerUnarmed", ItemDrop.ItemData.ItemType.OneHandedWeapon, 1);
        items.Add(hammer);

        GameObject player = GameObject.Template("Player");
        player.AddComponent<ZNetView>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Player>().m_unarmedWeapon = unarmed.GetComponent<ItemDrop>();

        ZNetScene scene = Inactive<ZNetScene>("_NetScene");
        scene.m_prefabs.AddRange(s_creatures.Select(name => Creature(name, creatureShader, lit)));
        scene.m_prefabs.AddRange(s_effects.Select(name => GameObject.Template(name)));
        scene.m_prefabs.Add(Station("piece_workbench", "$piece_workbench"));
        scene.m_prefabs.Add(Station("forge", "$piece_forge"));
        scene.m_prefabs.AddRange(items);
        scene.m_prefabs.Add(player);
        Activate(scene);
        Activate(Inactive<ZoneSystem>("_ZoneSystem"));

        new GameObject("_ZNet").AddComponent<ZNet>();
        ObjectDB db = Inactive<ObjectDB>("_GameMain");
        db.m_items.AddRange(items);
        Activate(db);

        Hud hud = Inactive<Hud>("hud");
        hud.m_rootObject = new GameObject("hudroot");
        hud.m_rootObject.transform.SetParent(hud.transform);
        hud.m_crosshair = new GameObject("crosshair").AddComponent<Image>();
        hud.m_crosshair.transform.SetParent(hud.m_rootObject.transform);
        hud.m_actionName = new GameObject("ActionName").AddComponent<TextMeshProUGUI>();
        hud.m_actionName.transform.SetParent(hud.m_rootObject.transform);
        Activate(hud);

        ZInput.Initialize();
        new GameObject("_Game").AddComponent<Game>().GetPlayerProfile().SetHomePoint(Vector3.zero);
        new GameObject("_MessageHud").AddComponent<MessageHud>();
        new GameObject("_Minimap").AddComponent<Minimap>();
        return Game.instance.SpawnPlayer(spawnPoint);
    }

    private static T Inactive<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    private static void Activate(Component component) => component.gameObject.SetActive(true);

    private static GameObject Item(string name, ItemDrop.ItemData.ItemType type, int maxStack)
    {
        GameObject go = GameObject.Template(name);
        go.AddComponent<ZNetView>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        ItemDrop.ItemData.SharedData shared = go.AddComponent<ItemDrop>().m_itemData.m_shared;
        shared.m_name = "$item_" + name.ToLowerInvariant();
        shared.m_itemType = type;
        shared.m_maxStackSize = maxStack;
        return go;
    }

    private static GameObject Creature(string name, Shader creatureShader, Shader lit)
    {
        GameObject go = GameObject.Template(name);
        go.AddComponent<ZNetView>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        Humanoid humanoid = go.AddComponent<Humanoid>();
        humanoid.m_name = "$enemy_" + name.ToLowerInvariant();
        humanoid.m_health = 100f;
        // Every creature here gets 100 health and the ForestMonsters faction, unlike the game,
        // where health differs by creature and, for example, boars are AnimalsVeg and bosses are
        // in the Boss faction.
        humanoid.m_faction = Character.Faction.ForestMonsters;
        humanoid.m_group = name;
        go.AddComponent<MonsterAI>();
        go.AddComponent<CharacterDrop>();
        if (s_tameable.Contains(name))
        {
            go.AddComponent<Tameable>();
            go.AddComponent<Procreation>();
        }
        GameObject body = GameObject.Template("Visual", go.transform);
        body.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material(creatureShader) { name = name + "_mat" };
        GameObject eyes = GameObject.Template("Eyes", body.transform);
        eyes.AddComponent<MeshRenderer>().sharedMaterial = new Material(lit) { name = name + "_eyes" };
        return go;
    }

    private static GameObject Station(string name, string stationName)
    {
        GameObject go = GameObject.Template(name);
        go.AddComponent<ZNetView>();
        go.AddComponent<Piece>().m_name = stationName;
        go.AddComponent<CraftingStation>().m_name = stationName;
        return go;
    }
}
