/*
 * Adds a spell-name label and a spell crosshair image to the game HUD and keeps them current. When
 * the Hud wakes, the postfix builds both objects under the Hud root, placed relative to the
 * vanilla crosshair. It then starts a coroutine on the Hud that refreshes the equipped-spell
 * display and reapplies the configured colors every frame. A second postfix tints the vanilla
 * crosshair each time the Hud updates it for the local player.
 */
using HarmonyLib;
using MagicRevamp.Functions;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MagicRevamp.Patches
{
    [HarmonyPatch]
    public class HudPatch
    {
        /// <summary>
        /// These are static, so they point at the objects built by the most recent Hud.Awake;
        /// objects from an earlier Hud are no longer reachable from here.
        /// </summary>
        public static GameObject _SpellHud;
        public static TMP_Text _spellHudText;
        public static GameObject _SpellPanel;

        private static Image _spellCrosshair;
        private static RectTransform _spellHudRectTransform;
        private static RectTransform _SpellPanelRectTransform;

        [HarmonyPostfix]
        [HarmonyPatch(typeof(Hud), "Awake")]
        private static void Awake_Postfix(Hud __instance)
        {
            _SpellHud = new GameObject("SpellNameHud");
            _SpellHud.transform.SetParent(__instance.m_rootObject.transform);
            _spellHudRectTransform = _SpellHud.AddComponent<RectTransform>();
            _spellHudRectTransform.transform.SetParent(_SpellHud.transform);
            _spellHudRectTransform.sizeDelta = new Vector2(320, 64);
            // The label sits 216 units right of the crosshair at the same height; with the
            // crosshair at (0,0) it is anchored at (216,0).
            float offsetX = __instance.m_crosshair.transform.localPosition.x + 216f;
            float offsetY = __instance.m_crosshair.transform.localPosition.y;
            _spellHudRectTransform.anchoredPosition = new Vector2(offsetX, offsetY);

            _spellHudText = _SpellHud.AddComponent<TextMeshProUGUI>();
            _spellHudText.font = __instance.m_actionName.font;
            _spellHudText.fontSize = 18;
            _spellHudText.enableAutoSizing = false;
            _spellHudText.alignment = TextAlignmentOptions.Left;
            _spellHudText.fontStyle = FontStyles.Italic;
            _spellHudText.text = "";

            _SpellPanel = new GameObject("SpellPanel");
            _SpellPanel.transform.SetParent(__instance.m_rootObject.transform);
            _SpellPanelRectTransform = _SpellPanel.AddComponent<RectTransform>();
            _SpellPanelRectTransform.transform.SetParent(_SpellPanel.transform);
            _SpellPanelRectTransform.sizeDelta = new Vector2(96, 96);
            // The panel is centered on the crosshair itself.
            float SpellHudOffsetX = __instance.m_crosshair.transform.localPosition.x;
            float SpellHudOffsetY = __instance.m_crosshair.transform.localPosition.y;
            _SpellPanelRectTransform.anchoredPosition = new Vector2(SpellHudOffsetX, SpellHudOffsetY);

            _spellCrosshair = _SpellPanel.AddComponent<Image>();
            _spellCrosshair.sprite = PrefabSetups._magicBundle.LoadAsset<Sprite>("bmr_magic_crosshair");
            _spellCrosshair.fillCenter = true;
            _spellCrosshair.fillMethod = Image.FillMethod.Horizontal;

            // Running the coroutine on the Hud ties its lifetime to that component, because the
            // loop has no exit of its own.
            __instance.StartCoroutine(UpdateSpellHud());
        }

        [HarmonyPostfix]
        [HarmonyPatch(typeof(Hud), "UpdateCrosshair")]
        private static void UpdateCrosshair_Postfix(Hud __instance, Player player)
        {
            if (player != Player.m_localPlayer || __instance.m_crosshair == null)
            {
                return;
            }
            // With the spell HUD on, the vanilla crosshair takes the configured spell color;
            // otherwise it is set back to white so an earlier tint does not stay.
            __instance.m_crosshair.color = Plugin._enableSpellHud.Value == Toggle.On ? Plugin._spellCrosshairColor.Value : Color.white;
        }

        private static IEnumerator UpdateSpellHud()
        {
            while (true)
            {
                CycleSpells.ShowSpellEquipped();
                // Colors are read from config every frame, so local edits or synced values show
                // without rebuilding the HUD.
                _spellHudText.color = Plugin._spellTextColor.Value;
                _spellCrosshair.color = Plugin._spellCrosshairColor.Value;
                yield return null;
            }
        }
    }
}
