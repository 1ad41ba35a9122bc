// Stand-in for the engine's Transform (stubs/, see README): positions add up the parent chain; parents' rotation and scale are ignored.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    Transform parentT;
    internal readonly List<Transform> children = new();

    internal Transform()
    {
    }

    public Vector3 localPosition { get; set; }

    // Stored exactly as set.
    public Quaternion rotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get { return (object)parentT == null ? localPosition : parentT.position + localPosition; }
        set { localPosition = (object)parentT == null ? value : value - parentT.position; }
    }

    // Setting it keeps the world position; null makes this a root.
    public Transform parent
    {
        get { return parentT; }
        set
        {
            Vector3 world = position;
            SetParentKeepLocal(value);
            position = world;
        }
    }

    public Transform root => (object)parentT == null ? this : parentT.root;

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    internal void SetParentKeepLocal(Transform value)
    {
        parentT?.children.Remove(this);
        parentT = value;
        value?.children.Add(this);
    }

    // This object and every descendant, depth-first in child order.
    internal List<GameObject> Subtree()
    {
        List<GameObject> all = new List<GameObject> { gameObject };
        foreach (Transform child in children.ToArray())
        {
            all.AddRange(child.Subtree());
        }
        return all;
    }
}
