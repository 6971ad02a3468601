/*
 * Keeps a networked rigidbody hovering by applying upward velocity changes every physics step, for
 * the owning client only. A repeating check every 30 seconds teleports the object up if it sits
 * less than 2 units above terrain. FixedUpdate rewrites mass and drag on each step.
 */
using UnityEngine;

namespace MagicRevamp.Functions;

public class Floater : MonoBehaviour
{
    public float m_groundLevelOffset = 0.2f;
    public float m_forceDistance = 0.5f;
    public float m_force = 0.5f;
    public float m_balanceForceFraction = 0.02f;
    public float m_damping = 0.05f;
    
    public Rigidbody m_body;
    public Collider m_collider;
    public ZNetView m_nview;
    
    public void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_body = GetComponent<Rigidbody>();
        m_collider = GetComponentInChildren<Collider>();
        // The random first delay of 10–30 s staggers checks across many instances.
        InvokeRepeating("TerrainCheck", Random.Range(10f, 30f), 30f);
    }
    
    public void TerrainCheck()
    {
        if (!m_nview.IsValid() || !m_nview.IsOwner())
        {
            return;
        }

        float groundHeight = ZoneSystem.instance.GetGroundHeight(transform.position);
        // Objects 2 or more units above ground are left alone, while lower ones are set to ground
        // + 1 with their motion stopped.
        if (transform.position.y - groundHeight >= 2f)
        {
            return;
        }

        Vector3 position = transform.position;
        position.y = groundHeight + 1f;
        transform.position = position;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body)
        {
            body.velocity = Vector3.zero;
        }

        ZLog.Log("Moved up item " + gameObject.name);
    }

    public void FixedUpdate()
    {
        if (!m_nview.IsValid() || !m_nview.IsOwner())
        {
            return;
        }

        float depth = GetFloatDepth();
        Vector3 bottomPoint = m_collider.ClosestPoint(transform.position + Vector3.down * 3f);
        Vector3 worldCenterOfMass = m_body.worldCenterOfMass;
        // A center-of-mass height of 0.45 gives depth 0.25 and factor 0.5, and the factor caps at
        // 1 from a depth of 0.5.
        float forceFactor = Mathf.Clamp01(Mathf.Abs(depth / m_forceDistance));
        // The fixedDeltaTime * 50 term equals 1 at a 0.02 s step, which keeps lift per second
        // steady if the step changes.
        Vector3 lift = Vector3.up * (m_force * forceFactor * (Time.fixedDeltaTime * 50f));
        m_body.WakeUp();
        m_body.useGravity = true;
        // This small push at the lowest collider point helps keep the object upright.
        m_body.AddForceAtPosition(lift * m_balanceForceFraction, bottomPoint, ForceMode.VelocityChange);
        m_body.AddForceAtPosition(lift, worldCenterOfMass, ForceMode.VelocityChange);
        m_body.velocity -= m_body.velocity * (m_damping * forceFactor);
        m_body.angularVelocity -= m_body.angularVelocity * (m_damping * forceFactor);
        m_body.mass = 10f;
        m_body.drag = 50f;
        m_body.angularDrag = 0.01f;
        Vector3 velocity = m_body.velocity;
        // Uses absolute world height: above 2 it stops rising, drops gravity and spins about the
        // vertical axis.
        if (m_body.position.y > 2f && velocity.y > 0f)
        {
            velocity.y = 0f;
            m_body.velocity = velocity;
            m_body.useGravity = false;
            m_body.angularVelocity = new Vector3(0f, Time.deltaTime * 65f, 0f);
        }
    }

    private float GetFloatDepth() => m_body.worldCenterOfMass.y - m_groundLevelOffset;
}
