/*
 * Hooks two Humanoid methods. After an item is used from the inventory screen, a scroll whose
 * shared name starts with the scroll prefix refreshes the equipped-spell display. After equipment
 * updates for the local player, the current weapon's ammo is checked and, when usable ammo exists,
 * an ammo item is equipped. HaveAmmo, FindAmmo and EquipAmmoItem share one selection rule: keep
 * the equipped ammo if it is still in the inventory and has the weapon's ammo type, otherwise ask
 * the inventory for an item of that type.
 */
using HarmonyLib;
using MagicRevamp.Functions;
using UnityEngine.SceneManagement;
using static ItemDrop;
using static ItemDrop.ItemData;

namespace MagicRevamp.Patches
{
    [HarmonyPatch]
    public class HumanoidPatch
    {
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Humanoid), "UseItem")]
        private static void UseItem_Postfix(Humanoid __instance, Inventory inventory, ItemData item, bool fromInventoryGui)
        {
            // A null inventory stands for the humanoid's own, so the containment check below has
            // something to test.
            if (inventory == null)
            {
                inventory = __instance.m_inventory;
            }
            // Items no longer in the inventory after the use are skipped.
            if (!inventory.ContainsItem(item))
            {
                return;
            }
            if (!fromInventoryGui)
            {
                return;
            }
            if (!item.m_shared.m_name.StartsWith("$bmr_scroll_"))
            {
                return;
            }
            CycleSpells.ShowSpellEquipped();
        }
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Humanoid), "UpdateEquipment")]
        private static void UpdateEquipment_Postfix(ref Humanoid __instance)
        {
            if (__instance != Player.m_localPlayer)
            {
                return;
            }
            // Equipping is attempted only when HaveAmmo finds usable ammo; without it the
            // equipment stays as it is.
            if (!HaveAmmo(__instance, __instance.GetCurrentWeapon()))
            {
                return;
            }
            EquipAmmoItem(__instance, __instance.GetCurrentWeapon());
        }

        private static bool HaveAmmo(Humanoid humanoid, ItemData weapon)
        {
            if (!string.IsNullOrEmpty(weapon.m_shared.m_ammoType))
            {
                ItemData ammo = humanoid.GetAmmoItem();
                if (ammo != null)
                {
                    if (!humanoid.GetInventory().ContainsItem(ammo) || ammo.m_shared.m_ammoType != weapon.m_shared.m_ammoType)
                    {
                        ammo = null;
                    }
                }
                if (ammo == null)
                {
                    ammo = humanoid.GetInventory().GetAmmoItem(weapon.m_shared.m_ammoType);
                }
                if (ammo == null)
                {
                    return false;
                }
                // Consumable ammo counts only if the humanoid can consume it now; ammo of any
                // other item type counts as soon as it is found.
                return ammo.m_shared.m_itemType != ItemType.Consumable || humanoid.CanConsumeItem(ammo);
            }
            // A weapon with no ammo type needs nothing, so it reports true.
            return true;
        }
        private static bool EquipAmmoItem(Humanoid humanoid, ItemData weapon)
        {
            FindAmmo(humanoid, weapon);
            if (!string.IsNullOrEmpty(weapon.m_shared.m_ammoType))
            {
                ItemData ammoItem = humanoid.GetAmmoItem();
                if (ammoItem != null && humanoid.GetInventory().ContainsItem(ammoItem) && ammoItem.m_shared.m_ammoType == weapon.m_shared.m_ammoType)
                {
                    return true;
                }
                ItemData ammoCandidate = humanoid.GetInventory().GetAmmoItem(weapon.m_shared.m_ammoType);
                // Only Ammo or AmmoNonEquipable candidates get equipped; for other types the
                // method falls through and still returns true.
                if (ammoCandidate.m_shared.m_itemType == ItemType.Ammo || ammoCandidate.m_shared.m_itemType == ItemType.AmmoNonEquipable)
                {
                    return humanoid.EquipItem(ammoCandidate);
                }
            }
            return true;
        }
        private static ItemData FindAmmo(Humanoid humanoid, ItemData weapon)
        {
            if (string.IsNullOrEmpty(weapon.m_shared.m_ammoType))
            {
                return null;
            }
            ItemData ammo = humanoid.GetAmmoItem();
            if (ammo != null)
            {
                if (!humanoid.GetInventory().ContainsItem(ammo) || ammo.m_shared.m_ammoType != weapon.m_shared.m_ammoType)
                {
                    ammo = null;
                }
            }
            if (ammo == null)
            {
                ammo = humanoid.GetInventory().GetAmmoItem(weapon.m_shared.m_ammoType);
            }
            return ammo;
        }
    }
}
