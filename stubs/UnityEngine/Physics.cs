// Stand-in for the Unity engine (not Unity's code): box colliders, plain rigid bodies, raycasts and trigger/collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

// A box: center and size in local space; the world box ignores rotation.
public class Collider : Component
{
    public Vector3 center, size = Vector3.one;
    public bool isTrigger, enabled = true;
    public Bounds bounds
    {
        get
        {
            var s = transform.lossyScale;
            return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
        }
    }
    public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
    internal bool Live => enabled && !dead && go.activeInHierarchy && go.inScene;
    // The nearest Rigidbody on this object or above it (colliders of one body do not touch each other).
    internal Rigidbody Body
    {
        get
        {
            for (var t = transform; t is object; t = t.par) { var r = t.go.GetComponent<Rigidbody>(); if (r is object) return r; }
            return null;
        }
    }
}

public class Collision { public Collider collider { get; internal set; } }

public enum RigidbodyConstraints
{
    None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112
}

public class Rigidbody : Component
{
    public bool isKinematic;
    public RigidbodyConstraints constraints;
    public Vector3 velocity;
    public float mass = 1, drag;
    internal Vector3 force;
    public void AddForce(Vector3 force) => this.force += force;
}

public struct RaycastHit { public Vector3 point; public float distance; public Collider collider; }

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1) =>
        Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

    // The nearest enabled collider whose layer is in the mask; boxes holding the origin are not hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
    {
        hitInfo = default;
        var d = direction.normalized;
        bool hit = false;
        foreach (var c in Engine.comps.OfType<Collider>())
        {
            if (!c.Live || (layerMask & (1 << c.go.layer)) == 0) continue;
            var b = c.bounds;
            if (b.Contains(origin)) continue;
            float a = 0, z = float.PositiveInfinity;
            Slab(origin.x, d.x, b.min.x, b.max.x, ref a, ref z);
            Slab(origin.y, d.y, b.min.y, b.max.y, ref a, ref z);
            Slab(origin.z, d.z, b.min.z, b.max.z, ref a, ref z);
            if (a <= z && a <= maxDistance && (!hit || a < hitInfo.distance))
            {
                hit = true;
                hitInfo = new RaycastHit { point = origin + d * a, distance = a, collider = c };
            }
        }
        return hit;
    }
    static void Slab(float o, float d, float lo, float hi, ref float a, ref float z)
    {
        if (Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) z = -1; return; }
        float t1 = (lo - o) / d, t2 = (hi - o) / d;
        a = Math.Max(a, Math.Min(t1, t2));
        z = Math.Min(z, Math.Max(t1, t2));
    }
}

public static partial class Engine
{
    static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>(); // value: trigger

    static void Bodies(float dt)
    {
        foreach (var r in comps.OfType<Rigidbody>().ToArray())
        {
            if (!r.isKinematic && !r.dead && r.go.activeInHierarchy && r.go.inScene)
            {
                // No gravity is added here; Unity applies Physics.gravity to bodies with
                // useGravity, which is on by default.
                r.velocity += r.force / r.mass * dt;
                r.velocity *= Math.Max(0, 1 - r.drag * dt);
                var t = r.transform;
                Vector3 p = t.position, n = p + r.velocity * dt;
                var k = r.constraints;
                // Nothing stops the move here, so bodies pass through solid colliders, which
                // Unity's solver would push apart.
                t.position = new Vector3((k & RigidbodyConstraints.FreezePositionX) != 0 ? p.x : n.x,
                    (k & RigidbodyConstraints.FreezePositionY) != 0 ? p.y : n.y, (k & RigidbodyConstraints.FreezePositionZ) != 0 ? p.z : n.z);
            }
            r.force = Vector3.zero;
        }
    }

    // Enter the first step two boxes overlap, Stay after; trigger Exit when they part or one goes.
    static void Contacts()
    {
        var cs = comps.OfType<Collider>().Where(c => c.Live).ToArray();
        var bs = cs.Select(c => c.bounds).ToArray();
        var bodies = cs.Select(c => c.Body).ToArray();
        var touching = new Dictionary<(Collider, Collider), bool>();
        for (int i = 0; i < cs.Length; i++)
            for (int j = i + 1; j < cs.Length; j++)
            {
                Bounds a = bs[i], b = bs[j];
                if (ReferenceEquals(cs[i].go, cs[j].go) || (bodies[i] is object && ReferenceEquals(bodies[i], bodies[j]))) continue;
                if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y || a.min.z >= b.max.z || b.min.z >= a.max.z) continue;
                bool trigger = cs[i].isTrigger || cs[j].isTrigger;
                // Triggers report here with no Rigidbody at all, and collisions report with any
                // body, even with kinematic bodies on both sides; Unity needs a Rigidbody for
                // trigger messages and a non-kinematic one for collision messages.
                if (trigger || bodies[i] is object || bodies[j] is object) touching[(cs[i], cs[j])] = trigger;
            }
        foreach (var (k, trigger) in touching)
        {
            bool old = contacts.ContainsKey(k);
            Pair(k.Item1, k.Item2, trigger ? (old ? "OnTriggerStay" : "OnTriggerEnter") : (old ? "OnCollisionStay" : "OnCollisionEnter"), trigger);
        }
        // Only triggers get an Exit here; Unity also sends OnCollisionExit when colliding boxes
        // part.
        foreach (var (k, trigger) in contacts) if (trigger && !touching.ContainsKey(k)) Pair(k.Item1, k.Item2, "OnTriggerExit", true);
        contacts = touching;
    }
    static void Pair(Collider a, Collider b, string message, bool trigger)
    {
        Tell(a.go, message, trigger ? (object)b : new Collision { collider = b });
        Tell(b.go, message, trigger ? (object)a : new Collision { collider = a });
    }
}
