/*
 * Status effect that spawns a wisp object and makes it follow the character. The first update
 * instantiates the prefab loaded in Awake. Each later update steers the wisp toward a wobbling
 * point above and beside the character, using a velocity kept across frames, and spins it. Under a
 * detected roof it uses a lower, tighter offset and drops the push from the character's velocity.
 * Stop and OnDestroy remove the wisp through its network view.
 */
using UnityEngine;
using System.Diagnostics.CodeAnalysis;
using MagicRevamp.Functions;
using LocalizationManager;

namespace MagicRevamp.SE
{
    public class FireWisp : StatusEffect
    {
        public GameObject m_wispPrefab;
        public Vector3 m_offset = new Vector3(0.1f, 3.5f, 0.1f);
        public Vector3 m_offsetInterior = new Vector3(0.5f, 2.1f, 0);
        public float m_maxDistance = 6f;
        public float m_wispAcceleration = 6f;
        public float m_wispMaxSpeed = 80f;
        public float m_wispFriction = 0.03f;
        public float m_noiseDistance = 1.5f;
        public float m_noiseDistanceInterior = 0.2f;
        public float m_noiseDistanceYScale = 0.4f;
        public float m_noiseSpeed = 0.5f;
        public float m_characterVelocityFactor = 3f;
        public float m_rotationSpeed = 7f;
        /// <summary>
        /// Layers the roof ray tests against; Setup fills this in when it is still 0.
        /// </summary>
        public int m_coverRayMask;
        public GameObject m_wispInstance;
        public Vector3 m_wispVel = new Vector3(0f, 0f, 0f);
        public void Awake()
        {
            name = "FireWisp";
            m_name = "$bmr_firewisp_se";
            m_tooltip = "$bmr_firewisp_tooltip";
            m_wispPrefab = PrefabSetups._magicBundle.LoadAsset<GameObject>("bmr_firewisp");
        }
        public override void Setup(Character character)
        {
            base.Setup(character);
            // A non-zero mask set beforehand is kept; only the unset value 0 gets the default
            // layers.
            if (m_coverRayMask == 0)
            {
                m_coverRayMask = LayerMask.GetMask(new string[] { "Default", "static_solid", "Default_small", "piece", "terrain" });
            }
        }
        private bool IsUnderRoof()
        {
            RaycastHit raycastHit;
            // Under a roof means any hit within 4 units straight up from the character's center
            // point.
            return Physics.Raycast(this.m_character.GetCenterPoint(), Vector3.up, out raycastHit, 4f, this.m_coverRayMask);
        }
        public override void UpdateStatusEffect(float dt)
        {
            base.UpdateStatusEffect(dt);
            if (!m_wispInstance)
            {
                // The wisp spawns half a unit in front of the center point, and the method
                // returns, so motion starts on the next update.
                Vector3 position = m_character.GetCenterPoint() + m_character.transform.forward * 0.5f;
                m_wispInstance = Object.Instantiate(m_wispPrefab, position, Quaternion.identity);
                return;
            }
            bool underRoof = this.IsUnderRoof();
            Vector3 characterPosition = this.m_character.transform.position;
            Vector3 wispPosition = this.m_wispInstance.transform.position;
            Vector3 offset = underRoof ? this.m_offsetInterior : this.m_offset;
            float noiseDistance = underRoof ? this.m_noiseDistanceInterior : this.m_noiseDistance;
            // TransformVector turns the offset with the character, so the wisp keeps its place
            // relative to the character's facing.
            Vector3 targetPosition = characterPosition + this.m_character.transform.TransformVector(offset);
            float noiseTime = Time.time * this.m_noiseSpeed;
            // Each axis uses a different frequency (4, 2, 5), so the axes drift out of step; with
            // the outdoor defaults the point moves up to 1.5 units on x and z and 0.6 on y.
            targetPosition += new Vector3(Mathf.Sin(noiseTime * 4f), Mathf.Sin(noiseTime * 2f) * this.m_noiseDistanceYScale, Mathf.Cos(noiseTime * 5f)) * noiseDistance;
            float distance = Vector3.Distance(targetPosition, wispPosition);
            // Past twice the max distance (12 units) the wisp jumps to the target; between 6 and
            // 12 it is pulled in to exactly 6 units along its current direction.
            if (distance > this.m_maxDistance * 2f)
            {
                wispPosition = targetPosition;
            }
            else if (distance > this.m_maxDistance)
            {
                Vector3 fromTarget = (wispPosition - targetPosition).normalized;
                wispPosition = targetPosition + fromTarget * this.m_maxDistance;
            }
            Vector3 toTarget = (targetPosition - wispPosition).normalized;
            this.m_wispVel += toTarget * this.m_wispAcceleration * dt;
            if (this.m_wispVel.magnitude > this.m_wispMaxSpeed)
            {
                this.m_wispVel = this.m_wispVel.normalized * this.m_wispMaxSpeed;
            }
            if (!underRoof)
            {
                Vector3 velocity = this.m_character.GetVelocity();
                this.m_wispVel += velocity * this.m_characterVelocityFactor * dt;
            }
            // Friction removes 3% of the velocity on every update.
            this.m_wispVel -= this.m_wispVel * this.m_wispFriction;
            Vector3 newPosition = wispPosition + this.m_wispVel * dt;
            this.m_wispInstance.transform.position = newPosition;
            Quaternion rotation = this.m_wispInstance.transform.rotation;
            // Adds 7 degrees about x and about 3.72 about z on each update.
            rotation *= Quaternion.Euler(this.m_rotationSpeed, 0f, this.m_rotationSpeed * 0.5321f);
            this.m_wispInstance.transform.rotation = rotation;
        }
        public void RemoveEffects()
        {
            if (m_wispInstance == null)
            {
                return;
            }

            ZNetView view = m_wispInstance.GetComponent<ZNetView>();

            if (!view.IsValid())
            {
                return;
            }

            // Ownership is claimed first, so this client is allowed to destroy the networked
            // object.
            view.ClaimOwnership();
            view.Destroy();
        }
        public override void OnApplicationQuit()
        {
            base.OnApplicationQuit();
            // Clearing the reference makes a later Stop or OnDestroy skip removal during quit.
            this.m_wispInstance = null;
        }
        public override void Stop()
        {
            base.Stop();
            RemoveEffects();
        }
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveEffects();
        }
    }
}
