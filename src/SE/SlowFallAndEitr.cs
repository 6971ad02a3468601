/*
 * Status effect that caps falling speed, scales fall damage and shows an Eitr amount in its
 * tooltip, which SetEitr rebuilds after the amount changes.
 */
using LocalizationManager;
using System.Linq;
using UnityEngine;

namespace MagicRevamp.SE
{
    public class SlowFallAndEitr : StatusEffect
    {
        public float m_maxFallSpeed = 5f;
        public float m_fallDamageModifier = -1f;

        public float m_eitr = 0f;
        public void Awake()
        {
            m_name = "Slow Fall";
            m_tooltip = $"$bmr_featherfall_tooltip" +
                 $"\nLimit fall speed: <color=orange>{m_maxFallSpeed}m/s</color>" +
                 $"\nFall damage: <color=orange>{m_fallDamageModifier * 100f}%</color>" +
                 $"\nEitr: <color=orange>+{m_eitr}</color>";
            m_icon = Resources.FindObjectsOfTypeAll<Sprite>().FirstOrDefault((Sprite x) => x.name == "SlowFall");
        }

        public void SetEitr(float eitr)
        {
            this.m_eitr = eitr;
            this.m_tooltip = $"$bmr_featherfall_tooltip" +
                 $"\nLimit fall speed: <color=orange>{m_maxFallSpeed}m/s</color>" +
                 $"\nFall damage: <color=orange>{m_fallDamageModifier * 100f}%</color>" +
                 $"\nEitr: <color=orange>+{m_eitr}</color>";
        }

        public override void ModifyWalkVelocity(ref Vector3 vel)
        {
            // Only downward speed is limited: with the default 5, a fall at -12 m/s becomes -5,
            // and a cap of 0 or less turns the limit off.
            if (this.m_maxFallSpeed > 0f && vel.y < -this.m_maxFallSpeed)
            {
                vel.y = -this.m_maxFallSpeed;
            }
        }
        public override void ModifyFallDamage(float baseDamage, ref float damage)
        {
            // The modifier scales the base damage and is added, with the result floored at 0; with
            // the default -1, a damage of 20 from a base of 20 becomes 0.
            damage += baseDamage * this.m_fallDamageModifier;
            if (damage < 0f)
            {
                damage = 0f;
            }
        }
    }

}
