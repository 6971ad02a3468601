// Stand-in for the game's characters: Character (health, falls, status effects), Humanoid
// (inventory, equipment, attacks), Player, Inventory, SEMan and StatusEffect, and the creature parts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
    public enum Faction { Players, AnimalsVeg, ForestMonsters, Undead, Demon, MountainMonsters, SeaMonsters, PlainsMonsters, Boss, MistlandsMonsters, Dverger, PlayerSpawned }

    public string m_name = "";
    public string m_group = "";
    public Faction m_faction = Faction.AnimalsVeg;
    public float m_health = 10f;
    public string m_defeatSetGlobalKey = "";
    public EffectList m_deathEffects = new();

    protected ZNetView m_nview;
    protected SEMan m_seman;
    protected Rigidbody m_body;
    private float m_currentHealth;
    private float m_maxAirAltitude;
    private bool m_tamed;

    protected virtual void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_body = GetComponent<Rigidbody>();
        m_seman = new SEMan(this, m_nview);
        m_currentHealth = GetMaxHealth();
        m_maxAirAltitude = transform.position.y;
    }

    protected virtual void Update() => m_seman.Update(Time.deltaTime);

    /// <summary>In the air the status effects may cap the speed; on landing a fall of over 4 m hurts.</summary>
    protected virtual void FixedUpdate()
    {
        if (!m_body) return;
        float ground = ZoneSystem.instance ? ZoneSystem.instance.GetGroundHeight(transform.position) : 0f;
        if (transform.position.y > ground + 0.01f)
        {
            Vector3 vel = m_body.velocity;
            m_seman.ModifyWalkVelocity(ref vel);
            m_body.velocity = vel;
            m_maxAirAltitude = Mathf.Max(m_maxAirAltitude, transform.position.y);
            return;
        }
        float fall = m_maxAirAltitude - transform.position.y;
        m_maxAirAltitude = transform.position.y;
        if (fall <= 4f) return;
        // A 10 m fall gives (10 - 4) * 2 = 12. The damage comes straight off health, with no hit,
        // resistances, death effects or global key, unlike the game, where fall damage is dealt as
        // a hit and a death runs its own handling.
        float baseDamage = (fall - 4f) * 2f;
        float damage = baseDamage;
        m_seman.ModifyFallDamage(baseDamage, ref damage);
        m_currentHealth = Mathf.Max(0f, m_currentHealth - damage);
    }

    public SEMan GetSEMan() => m_seman;
    public float GetHealth() => m_currentHealth;
    public virtual float GetMaxHealth() => m_health;
    public bool IsDead() => m_currentHealth <= 0f;
    public bool IsTamed() => m_tamed;
    public void SetTamed(bool tamed) => m_tamed = tamed;
    public Vector3 GetCenterPoint() => transform.position + Vector3.up;
    public Vector3 GetVelocity() => m_body ? m_body.velocity : Vector3.zero;

    /// <summary>
    /// showText is ignored here, while the game shows the healed amount as floating text when it is
    /// set.
    /// </summary>
    public void Heal(float hp, bool showText = true)
    {
        if (!IsDead()) m_currentHealth = Mathf.Min(m_currentHealth + hp, GetMaxHealth());
    }

    public bool TeleportTo(Vector3 pos, Quaternion rot, bool distantTeleport)
    {
        transform.position = pos;
        transform.rotation = rot;
        m_maxAirAltitude = pos.y;
        if (m_body) m_body.velocity = Vector3.zero;
        return true;
    }

    public virtual void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null) { }
}

public class Humanoid : Character
{
    public ItemDrop m_unarmedWeapon;
    public Inventory m_inventory;

    protected ItemDrop.ItemData m_rightItem, m_leftItem, m_chestItem, m_legItem, m_helmetItem, m_shoulderItem, m_utilityItem, m_ammoItem;
    private HashSet<string> m_equipmentStatusEffects;

    protected override void Awake()
    {
        base.Awake();
        m_inventory = new Inventory("Inventory", null, 8, 4);
        m_equipmentStatusEffects = new HashSet<string>();
    }

    protected override void Update()
    {
        base.Update();
        UpdateEquipment(Time.deltaTime);
    }

    public Inventory GetInventory() => m_inventory;
    public ItemDrop.ItemData GetAmmoItem() => m_ammoItem;
    public bool CanConsumeItem(ItemDrop.ItemData item) => item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Consumable;
    private IEnumerable<ItemDrop.ItemData> Equipped() => new[] { m_rightItem, m_leftItem, m_chestItem, m_legItem, m_helmetItem, m_shoulderItem, m_utilityItem, m_ammoItem }.Where(i => i != null);
    public bool IsItemEquiped(ItemDrop.ItemData item) => Equipped().Contains(item);

    public ItemDrop.ItemData GetCurrentWeapon()
    {
        if (m_rightItem != null && m_rightItem.IsWeapon()) return m_rightItem;
        if (m_leftItem != null && m_leftItem.IsWeapon()) return m_leftItem;
        return m_unarmedWeapon ? m_unarmedWeapon.m_itemData : null;
    }

    /// <summary>Equips an equippable item of the inventory if it is not, else takes it off.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UseItem(Inventory inventory, ItemDrop.ItemData item, bool fromInventoryGui)
    {
        inventory ??= m_inventory;
        if (!inventory.ContainsItem(item) || !item.IsEquipable()) return;
        if (IsItemEquiped(item)) UnequipItem(item);
        else EquipItem(item);
    }

    public bool EquipItem(ItemDrop.ItemData item, bool triggerEquipEffects = true)
    {
        if (item == null || !m_inventory.ContainsItem(item) || !item.IsEquipable()) return false;
        switch (item.m_shared.m_itemType)
        {
            case ItemDrop.ItemData.ItemType.Ammo:
                UnequipItem(m_ammoItem);
                m_ammoItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Helmet:
                UnequipItem(m_helmetItem);
                m_helmetItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Chest:
                UnequipItem(m_chestItem);
                m_chestItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Legs:
                UnequipItem(m_legItem);
                m_legItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Shoulder:
                UnequipItem(m_shoulderItem);
                m_shoulderItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Utility:
                UnequipItem(m_utilityItem);
                m_utilityItem = item;
                break;
            case ItemDrop.ItemData.ItemType.Shield:
                UnequipItem(m_leftItem);
                if (m_rightItem?.m_shared.m_itemType == ItemDrop.ItemData.ItemType.TwoHandedWeapon) UnequipItem(m_rightItem);
                m_leftItem = item;
                break;
            default:
                UnequipItem(m_rightItem);
                if (item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.TwoHandedWeapon) UnequipItem(m_leftItem);
                m_rightItem = item;
                break;
        }
        item.m_equipped = true;
        UpdateEquipmentStatusEffects();
        return true;
    }

    public void UnequipItem(ItemDrop.ItemData item, bool triggerEquipEffects = true)
    {
        if (item == null) return;
        if (m_rightItem == item) m_rightItem = null;
        if (m_leftItem == item) m_leftItem = null;
        if (m_chestItem == item) m_chestItem = null;
        if (m_legItem == item) m_legItem = null;
        if (m_helmetItem == item) m_helmetItem = null;
        if (m_shoulderItem == item) m_shoulderItem = null;
        if (m_utilityItem == item) m_utilityItem = null;
        if (m_ammoItem == item) m_ammoItem = null;
        item.m_equipped = false;
        UpdateEquipmentStatusEffects();
    }

    /// <summary>Takes off what has left the inventory.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void UpdateEquipment(float dt)
    {
        foreach (ItemDrop.ItemData item in Equipped().ToList())
            if (!m_inventory.ContainsItem(item)) UnequipItem(item);
    }

    /// <summary>The status effects of the worn items stand in the SEMan, and no others of theirs.</summary>
    private void UpdateEquipmentStatusEffects()
    {
        var wanted = Equipped().Select(i => i.m_shared.m_equipStatusEffect).Where(se => se).ToList();
        foreach (string name in m_equipmentStatusEffects.Where(n => wanted.All(se => se.name != n)).ToList())
        {
            m_seman.RemoveStatusEffect(name);
            m_equipmentStatusEffects.Remove(name);
        }
        foreach (StatusEffect se in wanted)
            if (m_equipmentStatusEffects.Add(se.name)) m_seman.AddStatusEffect(se);
    }

    /// <summary>Takes one ammo, launches the ammo's (or weapon's) projectile and puts its attack effect on the attacker.</summary>
    public bool StartAttack(Character target, bool secondaryAttack)
    {
        ItemDrop.ItemData weapon = GetCurrentWeapon();
        if (weapon == null || IsDead()) return false;
        ItemDrop.ItemData source = weapon;
        if (!string.IsNullOrEmpty(weapon.m_shared.m_ammoType))
        {
            source = m_ammoItem;
            if (source == null || !m_inventory.ContainsItem(source) || source.m_shared.m_ammoType != weapon.m_shared.m_ammoType) return false;
            m_inventory.RemoveItem(source, 1);
        }
        GameObject projectile = source.m_shared.m_attack.m_attackProjectile;
        if (projectile)
        {
            GameObject go = Instantiate(projectile, GetCenterPoint() + transform.forward, transform.rotation);
            if (go.GetComponent<SpawnAbility>() is SpawnAbility spawn && spawn) spawn.Setup(this);
        }
        if (source.m_shared.m_attackStatusEffect) m_seman.AddStatusEffect(source.m_shared.m_attackStatusEffect, true);
        return true;
    }
}

public class Player : Humanoid
{
    public class Food
    {
        public ItemDrop.ItemData m_item;
    }

    public static Player m_localPlayer;

    public float m_baseHP = 100f;
    public float m_baseStamina = 50f;
    public List<Food> m_foods = new();

    public void SetLocalPlayer() => m_localPlayer = this;
    /// <summary>
    /// Only the minimap blocks input here, while the game also checks chat, the console, menus and
    /// other open panels.
    /// </summary>
    public bool TakeInput() => !Minimap.IsOpen();
    public override float GetMaxHealth()
    {
        GetTotalFoodValue(out float hp, out _, out _);
        return hp;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetTotalFoodValue(out float hp, out float stamina, out float eitr)
    {
        hp = m_baseHP;
        stamina = m_baseStamina;
        eitr = 0f;
        foreach (Food food in m_foods)
        {
            hp += food.m_item.m_shared.m_food;
            stamina += food.m_item.m_shared.m_foodStamina;
            eitr += food.m_item.m_shared.m_foodEitr;
        }
    }

    public override void Message(MessageHud.MessageType type, string msg, int amount = 0, Sprite icon = null)
    {
        if (this == m_localPlayer && MessageHud.instance) MessageHud.instance.ShowMessage(type, msg, amount, icon);
    }
}

public class Inventory
{
    private readonly string m_name;
    private readonly int m_width;
    private readonly int m_height;
    public List<ItemDrop.ItemData> m_inventory = new();

    public Inventory(string name, Sprite bkg, int w, int h)
    {
        m_name = name;
        m_width = w;
        m_height = h;
    }

    public int GetWidth() => m_width;
    public int GetHeight() => m_height;
    public List<ItemDrop.ItemData> GetAllItems() => m_inventory;
    public bool ContainsItem(ItemDrop.ItemData item) => m_inventory.Contains(item);

    /// <summary>Fills the stacks of that item first, then the first free slots, row by row.</summary>
    public bool AddItem(GameObject prefab, int amount)
    {
        ItemDrop.ItemData data = prefab.GetComponent<ItemDrop>().m_itemData;
        while (amount > 0)
        {
            ItemDrop.ItemData stack = m_inventory.FirstOrDefault(i => i.m_shared.m_name == data.m_shared.m_name && i.m_stack < i.m_shared.m_maxStackSize);
            if (stack == null)
            {
                int slot = Enumerable.Range(0, m_width * m_height).FirstOrDefault(s => m_inventory.All(i => Slot(i) != s), -1);
                if (slot < 0) return false;
                stack = data.Clone();
                stack.m_stack = 0;
                stack.m_equipped = false;
                stack.m_gridPos = new Vector2i(slot % m_width, slot / m_width);
                stack.m_dropPrefab = prefab;
                m_inventory.Add(stack);
            }
            int add = Math.Min(amount, stack.m_shared.m_maxStackSize - stack.m_stack);
            stack.m_stack += add;
            amount -= add;
        }
        return true;
    }

    public bool RemoveItem(ItemDrop.ItemData item, int amount)
    {
        if (!ContainsItem(item)) return false;
        item.m_stack -= amount;
        if (item.m_stack <= 0) m_inventory.Remove(item);
        return true;
    }

    /// <summary>The first item, by slot, that serves as this ammo.</summary>
    public ItemDrop.ItemData GetAmmoItem(string ammoName, string matchPrefabName = null) =>
        m_inventory.Where(i => i.m_shared.m_itemType is ItemDrop.ItemData.ItemType.Ammo or ItemDrop.ItemData.ItemType.Consumable or ItemDrop.ItemData.ItemType.AmmoNonEquipable
                && i.m_shared.m_ammoType == ammoName).OrderBy(Slot).FirstOrDefault();

    private int Slot(ItemDrop.ItemData item) => item.m_gridPos.y * m_width + item.m_gridPos.x;
}

public class SEMan
{
    private readonly Character m_character;
    private readonly List<StatusEffect> m_statusEffects = new();

    /// <summary>
    /// The net view is dropped, so no status effect is synced, unlike the game, which shares status
    /// effects through the object's network data.
    /// </summary>
    public SEMan(Character character, ZNetView nview) => m_character = character;

    /// <summary>Adds a copy of the effect, set up on the character; one of the same name only has its time reset.</summary>
    public StatusEffect AddStatusEffect(StatusEffect statusEffect, bool resetTime = false, int itemLevel = 0, float skillLevel = 0f)
    {
        StatusEffect existing = GetStatusEffect(statusEffect.name);
        if (existing)
        {
            if (resetTime) existing.ResetTime();
            return existing;
        }
        StatusEffect clone = statusEffect.Clone();
        m_statusEffects.Add(clone);
        clone.Setup(m_character);
        return clone;
    }

    public bool RemoveStatusEffect(string name, bool quiet = false)
    {
        StatusEffect se = GetStatusEffect(name);
        if (!se) return false;
        se.Stop();
        m_statusEffects.Remove(se);
        return true;
    }

    public bool HaveStatusEffect(string name) => GetStatusEffect(name);
    public StatusEffect GetStatusEffect(string name) => m_statusEffects.FirstOrDefault(se => se.name == name);
    public List<StatusEffect> GetStatusEffects() => m_statusEffects;

    public void Update(float dt)
    {
        foreach (StatusEffect se in m_statusEffects.ToList())
        {
            se.UpdateStatusEffect(dt);
            if (!se.IsDone()) continue;
            se.Stop();
            m_statusEffects.Remove(se);
        }
    }

    public void ModifyWalkVelocity(ref Vector3 vel)
    {
        foreach (StatusEffect se in m_statusEffects) se.ModifyWalkVelocity(ref vel);
    }

    public void ModifyFallDamage(float baseDamage, ref float damage)
    {
        foreach (StatusEffect se in m_statusEffects) se.ModifyFallDamage(baseDamage, ref damage);
    }
}

public class StatusEffect : ScriptableObject
{
    public string m_name = "";
    public string m_tooltip = "";
    public Sprite m_icon;
    public float m_ttl;
    protected float m_time;
    protected Character m_character;

    public StatusEffect Clone() => Instantiate(this);

    public virtual void Setup(Character character)
    {
        m_character = character;
        m_time = 0f;
    }

    public virtual void UpdateStatusEffect(float dt) => m_time += dt;
    public virtual bool IsDone() => m_ttl > 0f && m_time > m_ttl;
    public void ResetTime() => m_time = 0f;
    public float GetRemaningTime() => m_ttl - m_time;
    public virtual void Stop() { }
    public virtual void ModifyWalkVelocity(ref Vector3 vel) { }
    public virtual void ModifyFallDamage(float baseDamage, ref float damage) { }
    public virtual void OnApplicationQuit() { }
    public virtual void OnDestroy() { }
}

public class SE_Stats : StatusEffect { }

public class BaseAI : MonoBehaviour
{
    public float m_viewRange = 50f;
    public float m_viewAngle = 90f;
    public float m_hearRange = 9999f;
}

public class MonsterAI : BaseAI { }

public class CharacterDrop : MonoBehaviour
{
    [Serializable]
    public class Drop
    {
        public GameObject m_prefab;
        public int m_amountMin = 1;
        public int m_amountMax = 1;
        public float m_chance = 1f;
        public bool m_onePerPlayer;
        public bool m_levelMultiplier = true;
    }

    public List<Drop> m_drops = new();
    public bool m_dropsEnabled = true;
}

public class Tameable : MonoBehaviour
{
    public bool m_startsTamed;
    public EffectList m_sootheEffect = new();
    public EffectList m_petEffect = new();
    public EffectList m_unSummonEffect = new();
    public float m_unsummonDistance;
    public float m_unsummonOnOwnerLogoutSeconds;
    public Skills.SkillType m_levelUpOwnerSkill;

    private void Awake()
    {
        if (m_startsTamed && GetComponent<Character>() is Character character && character) character.SetTamed(true);
    }
}

public class Procreation : MonoBehaviour { }

public class Skills : MonoBehaviour
{
    public enum SkillType { None = 0, Swords = 1, ElementalMagic = 9, BloodMagic = 10 }
}
