// Stand-in for the engine's Object base (stubs/, see README): names, "destroyed means null", and the static helpers.
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    static int lastId;

    internal readonly int id = ++lastId;
    // Set once OnDestroy has run; from then on the object compares equal to null.
    internal bool destroyed;

    public virtual string name { get; set; }

    internal static bool IsNull(Object o) => (object)o == null || o.destroyed;

    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object o) => !IsNull(o);

    public override string ToString() => name;

    // Carried out at the end of the frame (or of the first frame t seconds from now).
    public static void Destroy(Object obj, float t = 0f)
    {
        if (!IsNull(obj))
        {
            World.QueueDestroy(obj, Time.time + t);
        }
    }

    // Keeps the root of the object (or of the component's object) and all below it.
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        if (!IsNull(go))
        {
            go.transform.root.gameObject.kept = true;
        }
    }

    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, Quaternion.identity);

    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, Quaternion.identity);

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation);

    // Components of live, active, non-prefab objects, in creation order.
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        List<T> found = new();
        foreach (Component c in World.components.ToArray())
        {
            if (c is T t && World.IsLive(c))
            {
                found.Add(t);
            }
        }
        return found.ToArray();
    }

    public static T FindObjectOfType<T>() where T : Object
    {
        T[] all = FindObjectsOfType<T>();
        return all.Length > 0 ? all[0] : null;
    }
}
