/*
 * Status effect that heals its character in equal ticks. Setup divides the duration by the
 * interval to get the tick count and splits the total heal across those ticks. Each update adds
 * the frame time until the interval is passed, then heals one tick. The setters rebuild the
 * tooltip, whose heal figure is the per-tick amount rounded down.
 */
using LocalizationManager;
using UnityEngine;

namespace MagicRevamp.SE
{
    public class HealSpell : StatusEffect
    {
        public float m_healthOverTimeTimer;
        public float m_healthOverTimeTicks;
        public float m_healthOverTimeTickHP;
        public float m_healthOverTime = 100;
        public float m_healthOverTimeInterval = 0.5f;
        public float m_healthOverTimeDuration = 4f;
        public void Awake()
        {
            m_name = "Heal Spell";
            // With the defaults, 100 over 4 s at 0.5 s gives 8 ticks of 12.5, which the tooltip
            // shows as 12.
            m_tooltip = $"Heal Amount: <color=orange>{Mathf.FloorToInt(m_healthOverTime / (m_healthOverTimeDuration / m_healthOverTimeInterval))}</color>" +
                $"\nDuration: <color=orange>{m_healthOverTimeDuration}s</color>" +
                $"\nInterval: <color=orange>{m_healthOverTimeInterval}</color>";
        }
        public void SetHealthOverTime(float value)
        {
            m_healthOverTime = value;
            m_tooltip = $"Heal Amount: <color=orange>{Mathf.FloorToInt(m_healthOverTime / (m_healthOverTimeDuration / m_healthOverTimeInterval))}</color>" +
                $"\nDuration: <color=orange>{m_healthOverTimeDuration}s</color>" +
                $"\nInterval: <color=orange>{m_healthOverTimeInterval}</color>";
        }
        public void SetDuration(float value)
        {
            m_healthOverTimeDuration = value;
            m_tooltip = $"Heal Amount: <color=orange>{Mathf.FloorToInt(m_healthOverTime / (m_healthOverTimeDuration / m_healthOverTimeInterval))}</color>" +
                $"\nDuration: <color=orange>{m_healthOverTimeDuration}s</color>" +
                $"\nInterval: <color=orange>{m_healthOverTimeInterval}</color>";
        }
        public void SetInterval(float value)
        {
            m_healthOverTimeInterval = value;
            m_tooltip = $"Heal Amount: <color=orange>{Mathf.FloorToInt(m_healthOverTime / (m_healthOverTimeDuration / m_healthOverTimeInterval))}</color>" +
                $"\nDuration: <color=orange>{m_healthOverTimeDuration}s</color>" +
                $"\nInterval: <color=orange>{m_healthOverTimeInterval}</color>";
        }
        public override void Setup(Character character)
        {
            base.Setup(character);
            // Setup returns here before ticks are computed, so with the tick count still 0 no heal
            // runs.
            if (m_healthOverTime <= 0 || m_healthOverTimeInterval <= 0)
            {
                return;
            }

            if (m_healthOverTimeDuration <= 0)
            {
                // A non-positive duration falls back to the effect's time to live.
                m_healthOverTimeDuration = m_ttl;
            }

            m_healthOverTimeTicks = m_healthOverTimeDuration / m_healthOverTimeInterval;
            m_healthOverTimeTickHP = m_healthOverTime / m_healthOverTimeTicks;
        }

        public override void UpdateStatusEffect(float dt)
        {
            base.UpdateStatusEffect(dt);

            if (m_healthOverTimeTicks <= 0)
            {
                return;
            }

            this.m_healthOverTimeTimer += dt;

            // Because the comparison is strict, a tick needs more than one full interval. The
            // timer then resets to 0 and drops any overshoot, so at low frame rates ticks come
            // somewhat later than the interval.
            if (this.m_healthOverTimeTimer <= this.m_healthOverTimeInterval)
            {
                return;
            }

            this.m_healthOverTimeTimer = 0f;
            this.m_healthOverTimeTicks -= 1f;
            m_character.Heal(this.m_healthOverTimeTickHP, true);
        }
    }
}
