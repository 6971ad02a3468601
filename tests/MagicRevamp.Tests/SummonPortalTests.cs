/*
 * Checks the summon, portal and shader setup, plus small helpers, against the live ZNetScene. The
 * summon test compares the BMR_SummonBoar template with the Boar prefab, then casts the scroll to
 * inspect the spawned copy. The portal test drives its trigger directly. The helper test registers
 * and then removes a throwaway prefab so the shared scene is left as found.
 */
using System.Linq;
using MagicRevamp.Functions;
using UnityEngine;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class SummonPortalTests
{
    private readonly GameFixture _game;

    public SummonPortalTests(GameFixture game)
    {
        _game = game;
        _game.Reset();
    }

    /// <summary>
    /// Includes renderers on inactive children and concatenates all shared materials in hierarchy
    /// order, so the indexes used below depend on that order.
    /// </summary>
    private static Material[] Materials(GameObject go) => go.GetComponentsInChildren<Renderer>(true).SelectMany(r => r.sharedMaterials).ToArray();

    [Fact]
    public void SummonScrollSpawnsATameCopyOfTheCreatureBesideThePlayer()
    {
        GameObject template = ZNetScene.instance.GetPrefab("BMR_SummonBoar");
        GameObject boar = ZNetScene.instance.GetPrefab("Boar");
        // The template is a changed copy: larger, tinted on its first material, unable to breed,
        // dropping nothing, and unsummoned at 150 distance or 120 after owner logout. The checks
        // on Boar show that the source prefab kept its own values.
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), template.transform.localScale);
        Assert.Equal(new Color(0.46f, 0.79f, 1f), Materials(template)[0].color);
        Assert.Equal(Color.white, Materials(template)[1].color);
        Assert.Null(template.GetComponent<Procreation>());
        Assert.False(template.GetComponent<CharacterDrop>().m_dropsEnabled);
        Tameable tameable = template.GetComponent<Tameable>();
        Assert.Equal((150f, 120f, Skills.SkillType.BloodMagic), (tameable.m_unsummonDistance, tameable.m_unsummonOnOwnerLogoutSeconds, tameable.m_levelUpOwnerSkill));
        Assert.Equal(Vector3.one, boar.transform.localScale);
        Assert.Equal(Color.white, Materials(boar)[0].color);
        Assert.NotNull(boar.GetComponent<Procreation>());
        Assert.Equal(Character.Faction.ForestMonsters, boar.GetComponent<Humanoid>().m_faction);

        _game.Give("BMR_BoarScroll");
        _game.Player.UseItem(null, _game.Give("BMR_WoodenStaff"), true);
        GameFixture.Frames(1);
        Assert.True(_game.Player.StartAttack(null, false));
        GameFixture.Frames(1);
        Humanoid summon = Object.FindObjectsOfType<Humanoid>().Single(h => h.name == "BMR_SummonBoar(Clone)");
        // The spawned copy is tamed, on the player's faction, with 30 health and its own name, and
        // stands within 3 of the caster.
        Assert.True(summon.IsTamed());
        Assert.Equal(30f, summon.GetHealth());
        Assert.Equal(Character.Faction.Players, summon.m_faction);
        Assert.Equal("$bmr_summonboar", summon.m_name);
        Assert.True(Vector3.Distance(summon.transform.position, _game.Player.transform.position) < 3f);
        Object.Destroy(summon.gameObject);
    }

    [Fact]
    public void PortalTakesThePlayerToTheirBedElseHome()
    {
        GameObject portal = Object.Instantiate(ZNetScene.instance.GetPrefab("bmr_portal"), new Vector3(12f, 0f, 10f), Quaternion.identity);
        Collider trigger = portal.transform.Find("TELEPORT").GetComponent<Collider>();
        Physics.EnterTrigger(trigger, _game.Player.GetComponent<Collider>());
        // With no custom spawn point the portal sends the player to the origin; once one is set it
        // sends them there, and clearing it keeps the default for later tests.
        Assert.Equal(Vector3.zero, _game.Player.transform.position);

        Game.instance.GetPlayerProfile().SetCustomSpawnPoint(new Vector3(-30f, 0f, 40f));
        Physics.EnterTrigger(trigger, _game.Player.GetComponent<Collider>());
        Assert.Equal(new Vector3(-30f, 0f, 40f), _game.Player.transform.position);
        Game.instance.GetPlayerProfile().ClearCustomSpawnPoint();
        Object.Destroy(portal);
    }

    [Fact]
    public void ShaderReplacerGivesMaterialsTheGameShaderOfTheSameName()
    {
        Assert.Equal(Shader.Find("Custom/Player"), Materials(ZNetScene.instance.GetPrefab("BMR_WarlocksHood"))[0].shader);
        Assert.Equal(Shader.Find("Custom/Piece"), Materials(ZNetScene.instance.GetPrefab("BMR_SpellTable"))[0].shader);

        var root = new GameObject("shaded");
        var child = new GameObject("hidden");
        child.transform.SetParent(root.transform);
        child.SetActive(false);
        var own = new Shader("Custom/Modded");
        child.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(new Shader("Custom/Piece")), new Material(own) };
        // Replace reaches renderers on inactive children and swaps each material's shader for the
        // one Shader.Find returns under the same name; a shader with no game match stays as it
        // was.
        ShaderReplacer.Replace(root);
        Material[] materials = Materials(root);
        Assert.Equal(Shader.Find("Custom/Piece"), materials[0].shader);
        Assert.Equal(own, materials[1].shader);
        Object.Destroy(root);
    }

    [Fact]
    public void HelpersTruncateReplaceOrKeepAndPickFromTheArray()
    {
        Assert.Equal(3.78f, 3.789f.tFloat(2));
        // tFloat truncates toward zero: -3.789 gives -3.78, not -3.79.
        Assert.Equal(-3.78f, (-3.789f).tFloat(2));

        var first = new GameObject("bmr_test_prefab");
        var second = new GameObject("bmr_test_prefab");
        ZNetScene.instance.AddClonedObject(first);
        // Passing false keeps the existing prefab of that name; the default call replaces it and
        // drops the old one from m_prefabs.
        ZNetScene.instance.AddClonedObject(second, false);
        Assert.Equal(first, ZNetScene.instance.GetPrefab("bmr_test_prefab"));
        ZNetScene.instance.AddClonedObject(second);
        Assert.Equal(second, ZNetScene.instance.GetPrefab("bmr_test_prefab"));
        Assert.DoesNotContain(first, ZNetScene.instance.m_prefabs);
        // Cleanup must remove the prefab from both the list and the name lookup, which is keyed by
        // GetStableHashCode of the name.
        ZNetScene.instance.m_prefabs.Remove(second);
        ZNetScene.instance.m_namedPrefabs.Remove("bmr_test_prefab".GetStableHashCode());

        string[] names = { "a", "b", "c" };
        // Fifty draws only show that each pick comes from the array, not that every element is
        // reachable.
        Assert.All(Enumerable.Range(0, 50).Select(_ => names.GetRandomElement()), name => Assert.Contains(name, names));
        SE_Stats cooldown = Helper.CreateCooldown("bmr_cooldown", "$bmr_firewisp_se", null);
        Assert.Equal(("bmr_cooldown", "$bmr_firewisp_se"), (cooldown.name, cooldown.m_name));
        Assert.True(Helper.ZNetSceneAwake());
    }
}
