/*
 * Turns existing creature prefabs from ZNetScene into tamed summon prefabs that fight on the
 * player side, each with its own health, size, tint and name token. CreateSummon first builds a
 * hidden container and then calls Create once per creature. Create copies the source prefab with
 * Clone, tints it with ChangeColor, rewrites its Humanoid, MonsterAI, CharacterDrop and Tameable
 * settings, removes Procreation, and passes the result to Helper.AddClonedObject. Every clone is
 * parented to the shared static _CloneContainer, so CloneContainer must run before any Create or
 * Clone call.
 */
using BepInEx.Configuration;
using System.Collections.Generic;
using UnityEngine;

namespace MagicRevamp.Functions
{
    public static class SummonHelper
    {
        // Holds our spell/visual objects. We won't set this active ever, which will naturally make all functionalities in it do nothing.
        private static GameObject _CloneContainer;
        /// <summary>
        /// Each row gives the source prefab, the new prefab name, the localization token, health,
        /// scale and tint. For example, the Troll copy gets 620 health at 0.7 scale, and the
        /// Abomination copy gets 820 health at half size.
        /// </summary>
        public static void CreateSummon(ZNetScene zNetScene)
        {
            // Create and Clone both read _CloneContainer.transform, so the container has to exist
            // before the first row runs or they throw a NullReferenceException.
            CloneContainer();

            Create(zNetScene, "Boar", "BMR_SummonBoar", "$bmr_summonboar", 30f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Neck", "BMR_SummonNeck", "$bmr_summonneck", 25f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Greydwarf", "BMR_SummonGreydwarf", "$bmr_summongreydwarf", 60f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Greydwarf_Elite", "BMR_SummonGreydwarf_Elite", "$bmr_summongreydwarf_elite", 170f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Skeleton", "BMR_SummonSkeleton", "$bmr_summonskeleton", 60f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.26f, 0.21f, 0.5f));

            Create(zNetScene, "Troll", "BMR_SummonTroll", "$bmr_summontroll", 620f, new Vector3(0.7f, 0.7f, 0.7f), new Color(1, 0, 1));

            Create(zNetScene, "Draugr", "BMR_SummonDraugr", "$bmr_summondraugr", 120f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Draugr_Ranged", "BMR_SummonDraugr_Ranged", "$bmr_summondraugr_ranged", 120f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.46f, 0.79f, 1));

            Create(zNetScene, "Abomination", "BMR_SummonAbomination", "$bmr_summonabomination", 820f, new Vector3(0.5f, 0.5f, 0.5f), new Color(0.36f, 0.34f, 1, 1.000f));

            Create(zNetScene, "Wolf", "BMR_SummonWolf", "$bmr_summonwolf", 100f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.2f, 0.3f, 0.4f));

            Create(zNetScene, "Hatchling", "BMR_SummonHatchling", "$bmr_summonhatchling", 120f, new Vector3(1.2f, 1.2f, 1.2f), new Color(1, 0, 0));

            Create(zNetScene, "Ulv", "BMR_SummonUlv", "$bmr_summonulv", 70f, new Vector3(1.2f, 1.2f, 1.2f), new Color(1, 0, 0));

            Create(zNetScene, "StoneGolem", "BMR_SummonStoneGolem", "$bmr_summonstonegolem", 820f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.2f, 0.3f, 0.4f));

            Create(zNetScene, "Fenring_Cultist", "BMR_SummonFenring_Cultist", "$bmr_summonfenring_cultist", 220f, new Vector3(1.2f, 1.2f, 1.2f), new Color(0.2f, 0.3f, 0.4f));

            Create(zNetScene, "Bat", "BMR_SummonBat", "$bmr_summonbat", 30f, new Vector3(2f, 2f, 2f), new Color(0, 1, 0));

            Create(zNetScene, "Lox", "BMR_SummonLox", "$bmr_summonlox", 1020f, new Vector3(0.6f, 0.6f, 0.6f), new Color(0.41f, 0.42f, 1));

            Create(zNetScene, "Goblin", "BMR_SummonGoblin", "$bmr_summongoblin", 195f, new Vector3(1.2f, 1.2f, 1.2f), new Color(1, 0, 0));

            Create(zNetScene, "GoblinArcher", "BMR_SummonGoblinArcher", "$bmr_summongoblinarcher", 195f, new Vector3(1.2f, 1.2f, 1.2f), new Color(1, 0, 0));

            Create(zNetScene, "GoblinBrute", "BMR_SummonGoblinBrute", "$bmr_summongoblinbrute", 820f, new Vector3(1.2f, 1.2f, 1.2f), new Color(1, 0, 0));

            Create(zNetScene, "Deathsquito", "BMR_SummonDeathsquito", "$bmr_summondeathsquito", 30f, new Vector3(2f, 2f, 2f), new Color(0.2f, 0.3f, 1f, 1));

            Create(zNetScene, "Seeker", "BMR_SummonSeeker", "$bmr_summonseeker", 220f, new Vector3(0.8f, 0.8f, 0.8f), new Color(0.1f, 0.25f, 1f, 1));

            Create(zNetScene, "SeekerBrute", "BMR_SummonSeekerBrute", "$bmr_summonseekerbrute", 1520f, new Vector3(0.8f, 0.8f, 0.8f), new Color(0.2f, 0.3f, 0.4f));
        }

        /// <summary>
        /// Expects the source prefab to carry Humanoid, MonsterAI and CharacterDrop components,
        /// because their fields are written without a null check. Tameable is optional and is added
        /// when it is missing.
        /// </summary>
        private static void Create(ZNetScene zNetScene, string prefabName, string newPrefabName, string name, float health, Vector3 scale, Color color)
        {
            // Looks up the source by its original name, and the copy gets the new BMR_ name so the
            // two prefabs stay apart.
            GameObject newPrefab = Clone(zNetScene.GetPrefab(prefabName), newPrefabName);
            newPrefab.transform.SetParent(_CloneContainer.transform, false);
            // The scale is set on the copy only, so the source creature keeps its size. A value of
            // 1.2 makes the copy 20% larger and 0.5 halves it.
            newPrefab.transform.localScale = scale;

            ChangeColor(newPrefab, color);

            Humanoid humanoid = newPrefab.GetComponent<Humanoid>();

            humanoid.m_name = name;
            humanoid.m_group = "";
            humanoid.m_defeatSetGlobalKey = "";
            humanoid.m_health = health;
            // Putting the copy in the Players faction is what sides it with players instead of
            // against them.
            humanoid.m_faction = Character.Faction.Players;

            // Replaces the source's death effects with a ghost death visual and sound. The
            // Tameable setup below reuses this list as the unsummon effect.
            humanoid.m_deathEffects.m_effectPrefabs = new[]
            {
                new EffectList.EffectData
                {
                    m_prefab = zNetScene.GetPrefab("vfx_ghost_death"),
                    m_enabled = true,
                    m_variant = -1
                },
                new EffectList.EffectData
                {
                    m_prefab = zNetScene.GetPrefab("sfx_ghost_death"),
                    m_enabled = true,
                    m_variant = -1
                }
            };

            // Limit AI vision
            MonsterAI ai = newPrefab.GetComponent<MonsterAI>();
            ai.m_viewRange = 30;
            ai.m_viewAngle = 90;
            ai.m_hearRange = 9999;

            // Remove drops
            CharacterDrop drop = newPrefab.GetComponent<CharacterDrop>();
            // Drops are both switched off and emptied, so nothing falls from the summon on death.
            drop.m_dropsEnabled = false;
            drop.m_drops = new List<CharacterDrop.Drop> { };

            // Remove procreation
            RemoveComponent(newPrefab, typeof(Procreation));

            // Set up Tameable component
            if (!newPrefab.GetComponent<Tameable>())
            {
                // This branch runs only when the source has no Tameable. A fresh one gets soothe
                // and pet effects here, while the else branch keeps whatever effects the existing
                // component already has.
                Tameable tameable = newPrefab.AddComponent<Tameable>();
                tameable.m_startsTamed = true;
                tameable.m_sootheEffect.m_effectPrefabs = new[]
                {
                    new EffectList.EffectData()
                    {
                        m_prefab = zNetScene.GetPrefab("vfx_creature_soothed"),
                        m_enabled = true,
                        m_variant = -1
                    }
                };
                tameable.m_petEffect.m_effectPrefabs = new[]
                {
                    new EffectList.EffectData()
                    {
                        m_prefab = zNetScene.GetPrefab("fx_skeleton_pet"),
                        m_enabled = true,
                        m_variant = -1
                    }
                };
                // Own properties
                tameable.m_unsummonDistance = 150;
                // The summon is removed at 150 units from its owner, or 120 seconds after the
                // owner logs out, and plays the ghost death effects when it goes.
                tameable.m_unsummonOnOwnerLogoutSeconds = 120;
                tameable.m_unSummonEffect = humanoid.m_deathEffects;

                // Level up the owner's blood magic skill
                tameable.m_levelUpOwnerSkill = Skills.SkillType.BloodMagic;
            }
            else
            {
                // Makes the same tamed, unsummon and skill settings as the other branch, applied
                // to the source's existing Tameable.
                Tameable tam = newPrefab.GetComponent<Tameable>();
                tam.m_startsTamed = true;
                // Own properties
                tam.m_unsummonDistance = 150;
                tam.m_unsummonOnOwnerLogoutSeconds = 120;
                tam.m_unSummonEffect = humanoid.m_deathEffects;

                // Level up the owner's blood magic skill
                tam.m_levelUpOwnerSkill = Skills.SkillType.BloodMagic;
            }

            Helper.AddClonedObject(zNetScene, newPrefab, true);
        }

        /// <summary>
        /// Instantiating straight under the inactive container leaves the copy inactive in the
        /// hierarchy, so its scripts do not wake while it is stored as a prefab.
        /// </summary>
        private static GameObject Clone(this GameObject gameObject, string name)
        {
            var clone = Object.Instantiate(gameObject, _CloneContainer.transform, false);
            clone.name = name;
            clone.transform.SetParent(_CloneContainer.transform, false);

            return clone;
        }

        /// <summary>
        /// Each call makes a new container and points the field at it. Clones made earlier stay
        /// under the previous container.
        /// </summary>
        public static void CloneContainer()
        {
            _CloneContainer = new GameObject("BMR_ClonedPrefabs");
            _CloneContainer.SetActive(false);
            // Keeping the container across scene loads keeps every stored clone with it.
            Object.DontDestroyOnLoad(_CloneContainer);
        }

        /// <summary>
        /// Tints only materials that use the Custom/Creature shader. Materials with any other
        /// shader, and renderers without a material, are left untouched.
        /// </summary>
        private static void ChangeColor(this GameObject gameObject, Color color)
        {
            if (gameObject == null)
            {
                return;
            }

            var renderers = gameObject.GetComponentsInChildren<Renderer>();
            if (renderers is null || renderers.Length == 0)
            {
                return;
            }

            for (var index = 0; index < renderers.Length; index++)
            {
                // Reading Renderer.material gives this renderer its own material instance, so
                // setting _Color does not change the source creature's shared material.
                var material = renderers[index].material;
                if (material == null || material.shader.name != "Custom/Creature")
                {
                    continue;
                }

                material.SetColor("_Color", color);
            }
        }

        /// <summary>
        /// Does nothing when the component is absent. Object.Destroy takes effect at the end of the
        /// frame, so the component is still present right after this call.
        /// </summary>
        private static void RemoveComponent(this GameObject target, System.Type type)
        {
            var component = target.GetComponent(type);
            if (component != null)
            {
                Object.Destroy(component);
            }
        }
    }
}
