/*
 * Checks the plug-in's entries in the game databases: the scroll item and tattered cape status
 * effect in ObjectDB, recipe stations, levels, yields and costs, the boar's extra drops, and the
 * bookshelf piece on the hammer's table with its station extension; then checks that editing a
 * recipe's cost string in the config file rebuilds that recipe.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace MagicRevamp.Tests;

[Collection("game")]
public class RegistrationTests
{
    private readonly GameFixture _game;

    public RegistrationTests(GameFixture game) => _game = game;

    /// <summary>
    /// Single throws if no recipe, or more than one, makes the item, so a duplicate registration
    /// also fails the test.
    /// </summary>
    private static Recipe RecipeOf(string item) => ObjectDB.instance.m_recipes.Single(r => r.m_item.name == item);

    /// <summary>
    /// Flattens a recipe's requirements into comma-joined name:amount:amountPerLevel entries, so 18
    /// wood with 9 more per level reads Wood:18:9.
    /// </summary>
    private static string Costs(Recipe recipe) => string.Join(",", recipe.m_resources.Select(r => $"{r.m_resItem.name}:{r.m_amount}:{r.m_amountPerLevel}"));

    [Fact]
    public void ItemsRecipesDropsAndPiecesAreRegisteredAsDeclared()
    {
        Assert.Contains(ObjectDB.instance.m_items, i => i.name == "BMR_FireScroll2");
        Assert.Contains(ObjectDB.instance.m_StatusEffects, se => se.name == "bmr_tatteredcape");

        Recipe scroll = RecipeOf("BMR_FireScroll2");
        Assert.Equal("BMR_SpellTable", scroll.m_craftingStation.name);
        Assert.Equal(2, scroll.m_minStationLevel);
        Assert.Equal(5, scroll.m_amount);
        Assert.Equal("BMR_FireScroll1:10:0,BMR_FireEssence:5:0,AncientSeed:1:0", Costs(scroll));
        Recipe staff = RecipeOf("BMR_WoodenStaff");
        Assert.Equal("piece_workbench", staff.m_craftingStation.name);
        Assert.Equal("Wood:18:9", Costs(staff));
        Assert.Equal("forge", RecipeOf("BMR_EmberStaff").m_craftingStation.name);

        var drops = ZNetScene.instance.GetPrefab("Boar").GetComponent<CharacterDrop>().m_drops;
        CharacterDrop.Drop essence = drops.Single(d => d.m_prefab.name == "BMR_FireEssence");
        // The essence drops from boars at a 0.35 chance, exactly one at a time, with
        // m_levelMultiplier set.
        Assert.Equal((0.35f, 1, 1, true), (essence.m_chance, essence.m_amountMin, essence.m_amountMax, essence.m_levelMultiplier));
        Assert.Equal(0.15f, drops.Single(d => d.m_prefab.name == "BMR_FireScroll1").m_chance);

        GameObject shelf = ZNetScene.instance.GetPrefab("BMR_BookShelf");
        PieceTable hammer = ObjectDB.instance.GetItemPrefab("Hammer").GetComponent<ItemDrop>().m_itemData.m_shared.m_buildPieces;
        Assert.Contains(shelf, hammer.m_pieces);
        Piece piece = shelf.GetComponent<Piece>();
        Assert.Equal("piece_workbench", piece.m_craftingStation.name);
        Assert.Equal(Piece.PieceCategory.Crafting, piece.m_category);
        Assert.Equal(("Bronze", 8, true), (piece.m_resources[0].m_resItem.name, piece.m_resources[0].m_amount, piece.m_resources[0].m_recover));
        StationExtension extension = shelf.GetComponent<StationExtension>();
        Assert.Equal("BMR_SpellTable", extension.m_craftingStation.name);
        Assert.Equal(5f, extension.m_maxStationDistance);
    }

    [Fact]
    public void ChangedCraftingCostsInTheConfigRebuildTheRecipe()
    {
        // Config sections are named by the localized scroll name, so the token is resolved the
        // same way to find the section.
        string section = Localization.instance.Localize("$bmr_scroll_fire2");
        _game.SetInFile(section, "Crafting Costs", "BMR_FireScroll1:4,AncientSeed:2");
        GameFixture.FramesUntil(() => RecipeOf("BMR_FireScroll2").m_resources.Length == 2);
        Assert.Equal("BMR_FireScroll1:4:0,AncientSeed:2:0", Costs(RecipeOf("BMR_FireScroll2")));

        // Puts the declared costs back, so the other tests, which share the fixture, still see
        // three requirements.
        _game.SetInFile(section, "Crafting Costs", "BMR_FireScroll1:10,BMR_FireEssence:5,AncientSeed:1");
        GameFixture.FramesUntil(() => RecipeOf("BMR_FireScroll2").m_resources.Length == 3);
    }
}
