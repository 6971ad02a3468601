// The host's part: sets the game folder, runs the chainloader on the plug-in, starts the stand-in
// world with the local player, then takes one action a line from standard input and runs a frame
// after each. `dotnet run --project example [-- GAME_FOLDER]`.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using MagicRevamp.Patches;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main sets up the plug-in and the world, then hands each input line to Run; Show, ShowTree and
/// Format print objects, and ShowPlayer prints the player and the spell HUD.
/// </summary>
public static class Program
{
    private static Player s_player;

    public static int Main(string[] args)
    {
        // Typed numbers like 'fall 2.5' then parse the same on any machine, and printed numbers
        // use the same format.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Must come before Chainloader.Start, since each plug-in's constructor builds its config
        // path from Paths.ConfigPath; with no argument the folder is 'game' beside the built
        // program.
        Paths.SetGameRoot(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "game"));
        Chainloader.Start(typeof(MagicRevamp.Plugin).Assembly);
        s_player = World.Start(new Vector3(10f, 0f, 10f));
        EngineLoop.Step();
        Console.WriteLine($"Config file: {Path.Combine(Paths.ConfigPath, "seltetor.MagicRevamp.cfg")}");
        Console.WriteLine("Actions: give ITEM [N], use ITEM, press KEY, attack, fall METRES, spawn PREFAB [N], touch NAME, wait FRAMES, show NAME, player, quit");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Repeated spaces give no empty words; a blank line gives none and is skipped without
            // running a frame.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // A failing action (unknown word, missing argument, bad number or name) prints its
            // message and skips the frame step, and the loop goes on.
            try
            {
                Run(words);
                EngineLoop.Step();
            }
            catch (Exception e)
            {
                Console.WriteLine($"Error: {e.Message}");
            }
        }
        EngineLoop.Shutdown();
        return 0;
    }

    private static void Run(string[] w)
    {
        // Optional count at that word index, parsed anew at each call: 'give Wood 5' gives
        // Count(2) = 5, 'give Wood' gives 1, and 'give Wood x' throws FormatException.
        int Count(int index) => w.Length > index ? int.Parse(w[index]) : 1;
        switch (w[0])
        {
            case "give":
                s_player.GetInventory().AddItem(Prefab(w[1]), Count(2));
                Console.WriteLine($"Gave {Count(2)} {w[1]}");
                break;
            case "use":
                // Takes the first stack whose drop prefab has exactly that name; stacks with no
                // drop prefab fail the Unity truth test and are passed over.
                ItemDrop.ItemData item = s_player.GetInventory().GetAllItems().FirstOrDefault(i => i.m_dropPrefab && i.m_dropPrefab.name == w[1])
                    ?? throw new ArgumentException($"No {w[1]} in the inventory");
                s_player.UseItem(null, item, true);
                break;
            case "press":
                EngineLoop.Press(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "attack":
                Console.WriteLine(s_player.StartAttack(null, false) ? "Attacked" : "Nothing to attack with");
                break;
            case "fall":
                // Lifts the player by the given metres, then runs frames until the height is 0 or
                // below.
                s_player.transform.position += Vector3.up * float.Parse(w[1]);
                int frames = 0;
                // At least one frame runs, even for 'fall 0'; frames counts the steps, so landing
                // on the 40th step prints 40, and 5000 is the cap.
                do EngineLoop.Step();
                while (++frames < 5000 && s_player.transform.position.y > 0f);
                // One more frame after landing, so what the landing frame set off has acted before
                // health is read.
                EngineLoop.Step();
                Console.WriteLine($"Landed after {frames} frames, health {s_player.GetHealth():0.#}");
                break;
            case "spawn":
                for (int i = 0; i < Count(2); i++)
                    UnityEngine.Object.Instantiate(Prefab(w[1]), s_player.transform.position + s_player.transform.forward * 2f + Vector3.up, Quaternion.identity);
                Console.WriteLine($"Spawned {Count(2)} {w[1]}");
                break;
            case "touch":
                Collider own = s_player.GetComponent<Collider>();
                // Calls the enter event on each trigger collider of the object and its children
                // directly, with the player's collider as the other side, instead of moving the
                // player there.
                foreach (Collider trigger in Find(w[1]).GetComponentsInChildren<Collider>().Where(c => c.isTrigger)) Physics.EnterTrigger(trigger, own);
                break;
            case "wait":
                // Starts at 1 because Main steps one more frame after the action: 'wait 10' runs 9
                // here plus that one, and 'wait' alone runs only Main's.
                for (int i = 1; i < Count(1); i++) EngineLoop.Step();
                break;
            case "show":
                Show(w[1]);
                break;
            case "player":
                ShowPlayer();
                break;
            default:
                throw new ArgumentException($"Unknown action {w[0]}");
        }
    }

    private static GameObject Prefab(string name) => ZNetScene.instance.GetPrefab(name) ?? throw new ArgumentException($"No prefab {name}");

    /// <summary>
    /// Matches the name or the '(Clone)' name that copies from Instantiate carry; of several
    /// matches, the last one listed wins.
    /// </summary>
    private static GameObject Find(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).LastOrDefault(g => g.name == name || g.name == name + "(Clone)")
        ?? throw new ArgumentException($"No object {name} in the world");

    /// <summary>
    /// Prefers a world object over the prefab, then lists recipes whose item has the name without
    /// '(Clone)', so 'show Wood(Clone)' still finds Wood's recipes.
    /// </summary>
    private static void Show(string name)
    {
        GameObject go;
        try { go = Find(name); Console.WriteLine($"{go.name} in the world at {go.transform.position}"); }
        catch (ArgumentException) { go = Prefab(name); Console.WriteLine($"{name} (prefab)"); }
        ShowTree(go, "  ");
        foreach (Recipe recipe in ObjectDB.instance.m_recipes.Where(r => r.m_item && r.m_item.name == name.Replace("(Clone)", "")))
        {
            string station = recipe.m_craftingStation ? recipe.m_craftingStation.name : "none";
            string costs = string.Join(", ", recipe.m_resources.Select(r => $"{r.m_amount} {r.m_resItem.name} (+{r.m_amountPerLevel}/level)"));
            Console.WriteLine($"  Recipe {recipe.name}: {station} level {recipe.m_minStationLevel}, makes {recipe.m_amount}: {costs}");
        }
    }

    private static void ShowTree(GameObject go, string indent)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            Console.WriteLine($"{indent}{c.GetType().Name}");
            if (c is Transform t)
            {
                Console.WriteLine($"{indent}  position: {t.position}, scale: {t.localScale}");
                continue;
            }
            // Public fields not declared in UnityEngine types, plus public properties declared by
            // the component's own class; indexers are skipped, since GetValue is called without
            // index arguments.
            var members = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Namespace != "UnityEngine")
                .Select(f => (f.Name, f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(p => p.GetIndexParameters().Length == 0).Select(p => (p.Name, p.GetValue(c))));
            if (c is Character character)
                members = members.Append(("health", character.GetHealth())).Append(("tamed", character.IsTamed()));
            // sharedMaterials is declared on Renderer, which DeclaredOnly leaves out for
            // subclasses such as MeshRenderer; appending it lets Format show each material's
            // shader.
            if (c is Renderer renderer) members = members.Append(("sharedMaterials", renderer.sharedMaterials));
            foreach (var (field, value) in members) Console.WriteLine($"{indent}  {field}: {Format(value, 0)}");
        }
        foreach (Transform child in go.transform)
        {
            Console.WriteLine($"{indent}child {child.name}");
            ShowTree(child.gameObject, indent + "  ");
        }
    }

    private static string Format(object value, int depth)
    {
        switch (value)
        {
            case null: return "null";
            case string s: return $"\"{s}\"";
            // 'game's shader' means the material holds the very shader the game finds under that
            // name, as after ShaderReplacer swaps it; otherwise it was not swapped.
            case Material m: return $"{m.name} ({m.shader.name}, {(Shader.Find(m.shader.name) == m.shader ? "game's shader" : "bundle's shader")}, colour {m.color})";
            case UnityEngine.Object o: return o ? o.name : "null";
            case IFormattable f when value.GetType().IsPrimitive || value is Enum: return f.ToString(null, CultureInfo.InvariantCulture);
            // Sequences print in brackets, each element formatted one level deeper; dictionaries
            // skip this form and reach the checks below.
            case IEnumerable e when value is not IDictionary: return "[" + string.Join(", ", e.Cast<object>().Select(x => Format(x, depth + 1))) + "]";
        }
        Type type = value.GetType();
        // Past depth 4, and for types that are neither serializable nor structs or that come from
        // UnityEngine (such as Vector3), ToString is used instead of listing fields.
        if (depth > 4 || type.IsPrimitive || !(type.IsSerializable || type.IsValueType) || type.Namespace == "UnityEngine") return value.ToString();
        // Zero floats and empty collections are left out, so a struct holding only zero floats
        // prints as '{}'.
        var fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, Value: f.GetValue(value)))
            .Where(f => !(f.Value is float x && x == 0f) && !(f.Value is ICollection { Count: 0 }));
        return "{" + string.Join(", ", fields.Select(f => $"{f.Name}: {Format(f.Value, depth + 1)}")) + "}";
    }

    private static void ShowPlayer()
    {
        s_player.GetTotalFoodValue(out _, out _, out float eitr);
        Console.WriteLine($"Position {s_player.transform.position}, health {s_player.GetHealth():0.#}/{s_player.GetMaxHealth():0.#}, eitr {eitr:0.#}, velocity {s_player.GetVelocity()}");
        ItemDrop.ItemData weapon = s_player.GetCurrentWeapon(), ammo = s_player.GetAmmoItem();
        Console.WriteLine($"Weapon {Localization.instance.Localize(weapon.m_shared.m_name)}, ammo {(ammo == null ? "none" : Localization.instance.Localize(ammo.m_shared.m_name) + " x" + ammo.m_stack)}");
        foreach (ItemDrop.ItemData i in s_player.GetInventory().GetAllItems())
            Console.WriteLine($"  {i.m_gridPos} {i.m_dropPrefab.name} x{i.m_stack} ({Localization.instance.Localize(i.m_shared.m_name)}){(s_player.IsItemEquiped(i) ? " equipped" : "")}");
        Console.WriteLine("Status effects: " + string.Join(", ", s_player.GetSEMan().GetStatusEffects().Select(se => $"{se.name}{(se.m_ttl > 0f ? $" {se.GetRemaningTime():0.#}s left" : "")}")));
        // The HUD objects come from HudPatch's static fields; if they are not yet assigned, this
        // throws and Main prints the error.
        Console.WriteLine($"Spell HUD: text \"{HudPatch._spellHudText.text}\" {HudPatch._spellHudText.color}, shown {HudPatch._SpellHud.activeSelf}, " +
                          $"crosshair shown {HudPatch._SpellPanel.activeSelf} {HudPatch._SpellPanel.GetComponent<Image>().color}, game crosshair {Hud.instance.m_crosshair.color}");
    }
}
