// Stand-in for the engine's 3D colliders and bounds (stubs/, see README): world-aligned boxes, no solver.
namespace UnityEngine;

public struct Bounds
{
    public Vector3 center;
    public Vector3 extents;

    public Bounds(Vector3 center, Vector3 size)
    {
        this.center = center;
        extents = size * 0.5f;
    }

    public Vector3 min => center - extents;

    public Vector3 max => center + extents;

    // Points on the faces count as inside.
    public bool Contains(Vector3 p) => ClosestPoint(p).Equals(p);

    // Touching boxes intersect.
    public bool Intersects(Bounds o) =>
        min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;

    public Vector3 ClosestPoint(Vector3 p) =>
        new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
}

public class Collider : Component
{
    public bool isTrigger;
    public bool enabled = true;

    public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

    internal override void OnAttach() => Physics.Register(this, true);

    internal override void OnDetach() => Physics.Register(this, false);
}

// Rotation and scale are ignored.
public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    public override Bounds bounds => new Bounds(transform.position + center, size);
}

// Every test treats the sphere as its bounds, the cube around it.
public class SphereCollider : Collider
{
    public Vector3 center;
    public float radius = 0.5f;

    public override Bounds bounds => new Bounds(transform.position + center, Vector3.one * (2f * radius));
}

public class Rigidbody : Component
{
}
