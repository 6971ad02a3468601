// Stand-in for the game's items: ItemDrop with its item data and shared data, the attack, damage
// types, effect lists, projectiles and spawn abilities.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    [Serializable]
    public class ItemData
    {
        public enum ItemType
        {
            None, Material, Consumable, OneHandedWeapon, Bow, Shield, Helmet, Chest, Ammo = 9, Customization, Legs,
            Hands, Trophy, TwoHandedWeapon, Torch, Misc, Shoulder, Utility, Tool, Attach_Atgeir, Fish, TwoHandedWeaponLeft, AmmoNonEquipable,
        }

        [Serializable]
        public class SharedData
        {
            public string m_name = "";
            public string m_description = "";
            public ItemType m_itemType = ItemType.Misc;
            public Sprite[] m_icons = Array.Empty<Sprite>();
            public int m_maxStackSize = 1;
            public int m_maxQuality = 1;
            public float m_weight = 1f;
            public string m_ammoType = "";
            public float m_food;
            public float m_foodStamina;
            public float m_foodEitr;
            public HitData.DamageTypes m_damages;
            public Attack m_attack = new();
            public StatusEffect m_equipStatusEffect;
            public StatusEffect m_attackStatusEffect;
            public PieceTable m_buildPieces;
        }

        public int m_stack = 1;
        public int m_quality = 1;
        public int m_variant;
        public bool m_equipped;
        public Vector2i m_gridPos;
        public SharedData m_shared = new();
        [NonSerialized] public GameObject m_dropPrefab;

        /// <summary>A copy that shares the shared data, as every item of a kind does.</summary>
        public ItemData Clone() => (ItemData)MemberwiseClone();

        public Sprite GetIcon() => m_shared.m_icons.Length > m_variant ? m_shared.m_icons[m_variant] : null;

        public bool IsEquipable() => m_shared.m_itemType is ItemType.OneHandedWeapon or ItemType.TwoHandedWeapon or ItemType.TwoHandedWeaponLeft
            or ItemType.Bow or ItemType.Shield or ItemType.Tool or ItemType.Torch or ItemType.Helmet or ItemType.Chest or ItemType.Legs
            or ItemType.Shoulder or ItemType.Utility or ItemType.Ammo;

        public bool IsWeapon() => m_shared.m_itemType is ItemType.OneHandedWeapon or ItemType.TwoHandedWeapon or ItemType.TwoHandedWeaponLeft
            or ItemType.Bow or ItemType.Tool or ItemType.Torch;
    }

    public ItemData m_itemData = new();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        m_itemData.m_dropPrefab ??= ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(name.Replace("(Clone)", "")) : null;
        m_itemData.m_stack = Mathf.Clamp(m_itemData.m_stack, 1, Math.Max(1, m_itemData.m_shared.m_maxStackSize));
    }
}

[Serializable]
public struct Vector2i
{
    public int x, y;
    public Vector2i(int x, int y) { this.x = x; this.y = y; }
    public override string ToString() => $"({x}, {y})";
}

public class HitData
{
    [Serializable]
    public struct DamageTypes
    {
        public float m_damage, m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;
    }
}

[Serializable]
public class Attack
{
    public GameObject m_attackProjectile;
}

[Serializable]
public class EffectList
{
    [Serializable]
    public class EffectData
    {
        public GameObject m_prefab;
        public bool m_enabled = true;
        public int m_variant = -1;
    }

    public EffectData[] m_effectPrefabs = Array.Empty<EffectData>();
}

public class Projectile : MonoBehaviour
{
    public HitData.DamageTypes m_damage;
}

public class SpawnAbility : MonoBehaviour
{
    public GameObject[] m_spawnPrefab = Array.Empty<GameObject>();

    /// <summary>Spawns each prefab beside the caster, then the ability is spent.</summary>
    public void Setup(Character owner)
    {
        // The game's SpawnAbility.Setup also takes velocity, hit data and item arguments and
        // places its spawns by its own settings, whereas this one puts every prefab two units to
        // the owner's right in the same frame.
        foreach (GameObject prefab in m_spawnPrefab)
            if (prefab) Instantiate(prefab, owner.transform.position + owner.transform.right * 2f, owner.transform.rotation);
        Destroy(gameObject);
    }
}
