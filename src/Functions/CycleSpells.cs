/*
 * Cycles the local player's equipped spell scroll ammo while a staff is held, and refreshes the
 * spell HUD text. CycleSpell is the entry point: StavesEquipped checks the scene, the weapon and
 * that at least two distinct scrolls are carried. EquipNextSpell then picks the next scroll by
 * inventory slot order, and ShowSpellEquipped redraws the HUD. Slot order comes from GetSlotIndex,
 * which flattens grid positions row by row.
 */
using System.Collections.Generic;
using System.Linq;
using MagicRevamp.Patches;
using UnityEngine.SceneManagement;

namespace MagicRevamp.Functions;

public static class CycleSpells
{
    public static void CycleSpell()
    {
        Player localPlayer = Player.m_localPlayer;
        // Nothing is equipped and the HUD is left as it was when the checks fail.
        if (!StavesEquipped())
        {
            return;
        }

        localPlayer.EquipItem(EquipNextSpell());
        ShowSpellEquipped();
    }

    
    private static bool StavesEquipped()
    {
        if (SceneManager.GetActiveScene().name != "main") { return false; }
        Player localPlayer = Player.m_localPlayer;
        // Either matching the "$bmr_" prefix or ending in "staff" is enough to pass.
        if (!localPlayer.GetCurrentWeapon().m_shared.m_name.StartsWith("$bmr_") && !localPlayer.GetCurrentWeapon().m_shared.m_name.EndsWith("staff"))
        {
            return false;
        }

        // A message explains why cycling is refused, since with zero or one distinct scroll there
        // is nothing to cycle to.
        switch (CountUniqueSpells())
        {
            case 0:
                localPlayer.Message(MessageHud.MessageType.Center, "<size=28>$bmr_nospellinventory</size>");
                return false;
            case 1:
                localPlayer.Message(MessageHud.MessageType.Center, "<size=28>$bmr_onlyhaveonespell</size>");
                return false;
            default:
                return true;
        }
    }
    
    public static void ShowSpellEquipped()
    {
        if (Hud.instance == null || Player.m_localPlayer == null)
        {
            return;
        }

        Player localPlayer = Player.m_localPlayer;
        if (!localPlayer.IsDead() && !Minimap.IsOpen() && Plugin._enableSpellHud.Value == Toggle.On)
        {
            HudPatch._SpellPanel.SetActive(true);
            HudPatch._SpellHud.SetActive(true);

            // Shows the stack count followed by the localized name, for example " 12 <name>", or
            // nothing when the ammo slot is empty.
            string spellText = localPlayer.GetAmmoItem() != null && localPlayer.GetAmmoItem().m_stack > 0
                ? $" {localPlayer.GetAmmoItem().m_stack} {Localization.instance.Localize(localPlayer.GetAmmoItem().m_shared.m_name)}"
                : "";
            
            HudPatch._spellHudText.text = spellText;
        }
        else
        {
            HudPatch._spellHudText.text = string.Empty;
            HudPatch._SpellHud.SetActive(false);
            HudPatch._SpellPanel.SetActive(false);
        }
        
        if (Plugin._enableSpellHud.Value == Toggle.Off)
        {
            HudPatch._spellHudText.text = string.Empty;
            HudPatch._SpellHud.SetActive(false);
            HudPatch._SpellPanel.SetActive(false);
        }

        // Runs last, so it can hide a panel shown above when the held weapon is not a staff or is
        // the bare-hands weapon.
        if ((!localPlayer.GetCurrentWeapon().m_shared.m_name.StartsWith("$bmr_")
            && !localPlayer.GetCurrentWeapon().m_shared.m_name.EndsWith("staff")) || localPlayer.GetCurrentWeapon() == localPlayer.m_unarmedWeapon.m_itemData)
        {
            HudPatch._spellHudText.text = string.Empty;
            HudPatch._SpellHud.SetActive(false);
            HudPatch._SpellPanel.SetActive(false);
        }
    }

    private static int CountUniqueSpells()
    {
        // Counts distinct scroll names across all ammo types, unlike EquipNextSpell, which filters
        // by the weapon's ammo type.
        int spellItems = 0;
        var uniqueSpells = new List<string>();
        // The Where filter runs lazily while uniqueSpells is filled, so later stacks with an
        // already-seen name are skipped.
        foreach (ItemDrop.ItemData spell in Player.m_localPlayer.GetInventory().GetAllItems().Where(item => item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Ammo && item.m_shared.m_name.StartsWith("$bmr_scroll_") && !uniqueSpells.Contains(item.m_shared.m_name)))
        {
            uniqueSpells.Add(spell.m_shared.m_name);
            ++spellItems;
        }
        return spellItems;
    }

    private static ItemDrop.ItemData EquipNextSpell()
    {
        Player player = Player.m_localPlayer;
        ItemDrop.ItemData itemInSlot = player.GetAmmoItem();
        var uniqueSpells = new List<string>();
        // When no scroll is currently in the slot, this defers to the inventory's default ammo
        // pick for the weapon.
        if (itemInSlot == null || !itemInSlot.m_shared.m_name.StartsWith("$bmr_scroll_"))
        {
            return player.GetInventory().GetAmmoItem(player.GetCurrentWeapon().m_shared.m_ammoType);
        }

        int slotPosition = GetSlotIndex(player.GetAmmoItem());
        int shallowestSlot = -1;
        ItemDrop.ItemData itemInShallowestSlot = null;
        // Only the first stack met for each scroll name is considered, so a later duplicate stack
        // in a nearer slot is ignored.
        foreach (ItemDrop.ItemData spellData in player.GetInventory().GetAllItems().Where(item => item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Ammo && item.m_shared.m_ammoType == player.GetCurrentWeapon().m_shared.m_ammoType && item.m_shared.m_name.StartsWith("$bmr_scroll_") && !uniqueSpells.Contains(item.m_shared.m_name)))
        {
            uniqueSpells.Add(spellData.m_shared.m_name);
            int slotValue = GetSlotIndex(spellData);
            // Keeps the scroll with the smallest slot index above the current one, so cycling
            // moves forward through the grid.
            if (slotValue > slotPosition && shallowestSlot == -1)
            {
                shallowestSlot = slotValue;
                itemInShallowestSlot = spellData;
            }
            else if (slotValue < shallowestSlot && slotValue > slotPosition)
            {
                shallowestSlot = slotValue;
                itemInShallowestSlot = spellData;
            }
        }

        if (shallowestSlot != -1)
        {
            return itemInShallowestSlot;
        }

        // When no scroll lies after the current slot, this wraps around to the inventory's default
        // ammo pick.
        return player.GetInventory().GetAmmoItem(player.GetCurrentWeapon().m_shared.m_ammoType);
    }

    /// <summary>
    /// With a width of 8, position (3,1) gives 1*8+3 = 11.
    /// </summary>
    private static int GetSlotIndex(ItemDrop.ItemData item) => item.m_gridPos.y * Player.m_localPlayer.GetInventory().GetWidth() + item.m_gridPos.x;
}
