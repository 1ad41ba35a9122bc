// Stand-in for the engine's 3D physics (stubs/, see README): contact messages, queries and rays over collider bounds; no solver.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum QueryTriggerInteraction
{
    UseGlobal,
    Ignore,
    Collide
}

public struct Ray
{
    public Vector3 origin;
    public Vector3 direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Vector3 point;
    public Vector3 normal;
    public float distance;
    public Collider collider;
}

public struct ContactPoint
{
    public Vector3 point;
}

// What one side of a contact is told about the other side.
public class Collision
{
    readonly ContactPoint contact;

    internal Collision(Collider other, Vector3 point)
    {
        collider = other;
        contact.point = point;
    }

    public Collider collider { get; }

    public GameObject gameObject => collider.gameObject;

    /// <summary>
    /// Only one contact, at index 0, exists here, whereas Unity can report several through
    /// contactCount.
    /// </summary>
    public ContactPoint GetContact(int index) => index == 0 ? contact : throw new ArgumentOutOfRangeException(nameof(index));
}

public static class Physics
{
    static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
    // The engine's physics is the main thread's alone: another thread's query throws.
    static Collider[] snapshot = [];
    static readonly HashSet<long> ignored = new();
    static readonly ContactTracker contacts = new();

    public static Vector3 gravity { get; set; } = defaultGravity;

    internal static void Register(Collider c, bool add)
    {
        snapshot = add ? [.. snapshot, c] : Array.FindAll(snapshot, x => !ReferenceEquals(x, c));
    }

    internal static void Reset()
    {
        snapshot = [];
        ignored.Clear();
        contacts.Clear();
        gravity = defaultGravity;
    }

    static Collider[] Snapshot()
    {
        MainThread.Check("Physics");
        return snapshot;
    }

    /// <summary>
    /// UseGlobal acts as Collide here, whereas Unity follows Physics.queriesHitTriggers. The
    /// default mask of -1 also takes in the Ignore Raycast layer, which Unity's default raycast
    /// layers leave out.
    /// </summary>
    static bool Usable(Collider c, int mask, QueryTriggerInteraction query) =>
        !Object.IsNull(c) && c.enabled && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy
        && (mask & (1 << c.gameObject.layer)) != 0 && !(query == QueryTriggerInteraction.Ignore && c.isTrigger);

    public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
    {
        if (!Object.IsNull(collider1) && !Object.IsNull(collider2))
        {
            long key = ContactTracker.Key(collider1, collider2);
            _ = ignore ? ignored.Add(key) : ignored.Remove(key);
        }
    }

    static Collider[] Query(Func<Bounds, bool> hits, int mask, QueryTriggerInteraction query) =>
        Array.FindAll(Snapshot(), c => Usable(c, mask, query) && hits(c.bounds));

    // A collider is in range when the point of its bounds closest to the centre is.
    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1,
        QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal) =>
        Query(b => Vector3.Distance(b.ClosestPoint(position), position) <= radius, layerMask, query);

    // The box is world-aligned: the orientation is ignored.
    public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default,
        int layerMask = -1, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal) =>
        Query(b => b.Intersects(new Bounds(center, halfExtents * 2f)), layerMask, query);

    public static bool CheckSphere(Vector3 position, float radius, int layerMask = -1,
        QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal) =>
        OverlapSphere(position, radius, layerMask, query).Length > 0;

    public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default,
        int layerMask = -1, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal) =>
        OverlapBox(center, halfExtents, orientation, layerMask, query).Length > 0;

    // The nearest bounds the ray enters within maxDistance; bounds holding the origin are passed over.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
        int layerMask = -1, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
    {
        hitInfo = new RaycastHit();
        foreach (Collider c in Snapshot())
        {
            if (Usable(c, layerMask, query) && Enter(ray, c.bounds, out float distance, out Vector3 normal)
                && distance <= maxDistance && ((object)hitInfo.collider == null || distance < hitInfo.distance))
            {
                hitInfo = new RaycastHit { collider = c, distance = distance, normal = normal, point = ray.origin + ray.direction * distance };
            }
        }
        return (object)hitInfo.collider != null;
    }

    static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

    // Slab method: where the ray enters the box, and the normal of that face.
    static bool Enter(Ray ray, Bounds b, out float near, out Vector3 normal)
    {
        near = float.NegativeInfinity;
        float far = float.PositiveInfinity;
        int axis = -1;
        for (int i = 0; i < 3; i++)
        {
            float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
            if (Math.Abs(d) < 1e-9f)
            {
                // Parallel to this slab: a miss unless the origin lies between its faces.
                far = o < lo || o > hi ? float.NegativeInfinity : far;
                continue;
            }
            float t1 = Math.Min((lo - o) / d, (hi - o) / d), t2 = Math.Max((lo - o) / d, (hi - o) / d);
            if (t1 > near)
            {
                near = t1;
                axis = i;
            }
            far = Math.Min(far, t2);
        }
        float s = axis >= 0 && Axis(ray.direction, axis) > 0 ? -1f : 1f;
        normal = new Vector3(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f);
        return axis >= 0 && near >= 0f && near <= far;
    }

    // Each step: Enter, Stay and Exit messages for overlapping pairs on different objects.
    internal static void Step()
    {
        Collider[] live = Array.FindAll(Snapshot(), c => Usable(c, -1, QueryTriggerInteraction.Collide));
        List<ContactTracker.Pair> now = new();
        for (int i = 0; i < live.Length; i++)
        {
            for (int j = i + 1; j < live.Length; j++)
            {
                Collider a = live[i], b = live[j];
                // Pairs are reported with no Rigidbody on either side here, whereas Unity sends
                // contact messages only when at least one side has one. Two non-trigger colliders
                // just keep overlapping and are never pushed apart.
                if (a.gameObject != b.gameObject && !ignored.Contains(ContactTracker.Key(a, b)) && a.bounds.Intersects(b.bounds))
                {
                    now.Add(new ContactTracker.Pair(a, b, a.isTrigger || b.isTrigger));
                }
            }
        }
        contacts.Update(now, (pair, phase) =>
        {
            Send((Collider)pair.a, (Collider)pair.b, pair.trigger, phase);
            Send((Collider)pair.b, (Collider)pair.a, pair.trigger, phase);
        });
    }

    static void Send(Collider self, Collider other, bool trigger, string phase)
    {
        if (ContactTracker.Receives(self, other, phase))
        {
            object arg = trigger ? (object)other : new Collision(other, other.bounds.ClosestPoint(self.bounds.center));
            World.SendToObject(self.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}

// Remembers last step's overlapping pairs to tell Enter, Stay and Exit apart.
internal sealed class ContactTracker
{
    internal struct Pair
    {
        internal readonly Component a, b;
        internal readonly bool trigger;

        internal Pair(Component a, Component b, bool trigger)
        {
            this.a = a;
            this.b = b;
            this.trigger = trigger;
        }

        internal long Key => ContactTracker.Key(a, b);
    }

    List<Pair> last = new();

    internal static long Key(Object a, Object b) => ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);

    // Exit still reaches a side whose partner was destroyed or turned off, but only a live side.
    internal static bool Receives(Component self, Component other, string phase) =>
        !Object.IsNull(self) && self.gameObject.activeInHierarchy && (phase == "Exit" || !Object.IsNull(other));

    internal void Update(List<Pair> now, Action<Pair, string> send)
    {
        HashSet<long> before = new HashSet<long>(last.ConvertAll(p => p.Key));
        HashSet<long> after = new HashSet<long>(now.ConvertAll(p => p.Key));
        List<Pair> gone = last.FindAll(p => !after.Contains(p.Key));
        last = now;
        now.ForEach(p => send(p, before.Contains(p.Key) ? "Stay" : "Enter"));
        gone.ForEach(p => send(p, "Exit"));
    }

    internal void Clear() => last.Clear();
}
