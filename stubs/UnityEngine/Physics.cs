// Stand-in for Unity's physics: layers, raycasts (the stand-in world has no colliders to hit),
// rigidbodies stepped by the frame loop over a flat ground at height 0, colliders and triggers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    private static readonly List<string> s_layers = new()
    {
        "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "effect", "character", "piece",
        "terrain", "character_net", "character_ghost", "hitbox", "character_noenv", "vehicle", "static_solid",
        "Default_small", "piece_nonsolid", "item", "viewblock", "WaterVolume", "pathblocker", "smoke", "blocker",
    };

    public static int NameToLayer(string name) => s_layers.IndexOf(name);
    public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
}

public static class Physics
{
    public static Vector3 gravity = new(0, -9.81f, 0);

    /// <summary>
    /// Always reports no hit and leaves hitInfo at its default, unlike Unity, which tests the ray
    /// against the scene's colliders.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        return false;
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => false;

    /// <summary>The other collider enters the trigger: each behaviour on the trigger's object gets OnTriggerEnter.</summary>
    public static void EnterTrigger(Collider trigger, Collider other)
    {
        foreach (MonoBehaviour b in trigger.GetComponents<MonoBehaviour>().Where(b => b.isActiveAndEnabled))
            EngineLoop.Call(b, "OnTriggerEnter", other);
    }
}

public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float mass { get; set; } = 1f;
    public float drag { get; set; }
    public float angularDrag { get; set; } = 0.05f;
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Vector3 worldCenterOfMass => transform.position;

    public void WakeUp() { }

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);

    /// <summary>
    /// The position is ignored, so a push never makes the body spin, unlike Unity, which adds
    /// torque when the point is off the center of mass.
    /// </summary>
    public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);

    private Vector3 Change(Vector3 force, ForceMode mode) => mode switch
    {
        ForceMode.VelocityChange => force,
        ForceMode.Acceleration => force * Time.fixedDeltaTime,
        ForceMode.Impulse => force / mass,
        _ => force * Time.fixedDeltaTime / mass,
    };

    /// <summary>One fixed step: gravity when on, then the move; the body rests on the ground.</summary>
    internal void Step(float dt)
    {
        if (isKinematic) return;
        if (useGravity) velocity += Physics.gravity * dt;
        Vector3 p = position + velocity * dt;
        // Bodies are held at height 0 though no collider is there, and drag is never applied;
        // Unity applies drag and has no built-in ground.
        if (p.y < 0f)
        {
            p.y = 0f;
            velocity = new Vector3(velocity.x, 0f, velocity.z);
        }
        position = p;
        if (angularVelocity != Vector3.zero)
            transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
    }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }

    public virtual Vector3 ClosestPoint(Vector3 position) => transform.position;
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    public override Vector3 ClosestPoint(Vector3 position)
    {
        Vector3 local = transform.InverseTransformPoint(position) - center;
        Vector3 half = size / 2f;
        var clamped = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
        return transform.TransformPoint(clamped + center);
    }
}

public class CapsuleCollider : Collider
{
    public float radius { get; set; } = 0.5f;
    public float height { get; set; } = 2f;
}
