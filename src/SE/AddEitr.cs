/*
 * Status effect that carries an Eitr amount and shows it in its tooltip; SetEitr rebuilds the
 * tooltip because Awake formats it while the amount is still 0.
 */
using LocalizationManager;
using UnityEngine;

namespace MagicRevamp.SE
{
    public class AddEitr : StatusEffect
    {
        public float m_eitr = 0f;
        public void Awake()
        {
            m_name = "";
            m_tooltip = $"Boost wearer's <color=orange>Eitr</color> by <color=orange>+{m_eitr}</color>.";
            m_icon = null;
        }
        public void SetEitr(float eitr)
        {
            this.m_eitr = eitr;
            this.m_tooltip = $"Boost wearer's <color=orange>Eitr</color> by <color=orange>+{m_eitr}</color>.";
        }
    }
}
