// Stand-in for the engine's 2D physics (stubs/, see README): bodies move by their velocity; circle triggers report enter and exit.
using System.Collections.Generic;

namespace UnityEngine;

[System.Flags]
public enum RigidbodyConstraints2D
{
    None = 0,
    FreezePositionX = 1,
    FreezePositionY = 2,
    FreezePosition = 3,
    FreezeRotation = 4,
    FreezeAll = 7
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1f;
    public float gravityScale = 1f;
    public RigidbodyConstraints2D constraints;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

internal static class Physics2DStep
{
    static readonly ContactTracker contacts = new();

    internal static void Reset() => contacts.Clear();

    // Moves every body by velocity x fixedDeltaTime (no gravity), then compares the circles.
    internal static void Step()
    {
        List<CircleCollider2D> circles = new();
        foreach (Component c in World.components.ToArray())
        {
            if (c is Rigidbody2D body && World.IsLive(body))
            {
                // Gravity and constraints are not applied here, unlike Unity, where gravityScale
                // pulls a dynamic body down and freeze flags hold an axis still.
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            else if (c is CircleCollider2D circle && circle.enabled && World.IsLive(circle))
            {
                circles.Add(circle);
            }
        }
        List<ContactTracker.Pair> now = new();
        for (int i = 0; i < circles.Count; i++)
        {
            for (int j = i + 1; j < circles.Count; j++)
            {
                CircleCollider2D a = circles[i], b = circles[j];
                if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                    && Vector2.Distance(Centre(a), Centre(b)) < a.radius + b.radius)
                {
                    now.Add(new ContactTracker.Pair(a, b, true));
                }
            }
        }
        contacts.Update(now, (pair, phase) =>
        {
            Send(pair.a, pair.b, phase);
            Send(pair.b, pair.a, phase);
        });
    }

    static Vector2 Centre(CircleCollider2D c) => (Vector2)c.transform.position + c.offset;

    static void Send(Component self, Component other, string phase)
    {
        // OnTriggerStay2D is never sent, unlike Unity, which sends it while two triggers overlap.
        if (phase != "Stay" && ContactTracker.Receives(self, other, phase))
        {
            World.SendToObject(self.gameObject, "OnTrigger" + phase + "2D", other);
        }
    }
}
