// Stand-in for the engine's GameObject (stubs/, see README): a named holder of components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject : Object
{
    // Replaced, never changed in place, so a reader on another thread always sees a whole array.
    internal Component[] comps = new Component[0];
    internal readonly bool isPrefab = World.prefabDepth > 0;
    internal bool kept;
    bool active = true;

    /// <summary>
    /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined in
    /// its tag list.
    /// </summary>
    public string tag = "Untagged";
    /// <summary>
    /// Any int is stored here, whereas Unity reports an error for a layer outside 0 to 31.
    /// </summary>
    public int layer;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name)
    {
        this.name = name;
        World.objects.Add(this);
        transform = new Transform();
        Attach(transform);
    }

    public Transform transform { get; }

    public bool activeSelf => active;

    public bool activeInHierarchy => active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // Turning an object on wakes, in creation order, the components that waited for it.
    public void SetActive(bool value)
    {
        active = value;
        if (value && !isPrefab && !World.building && activeInHierarchy)
        {
            List<Component> waiting = new();
            transform.Subtree().ForEach(go => waiting.AddRange(go.comps));
            waiting.Sort((a, b) => a.id.CompareTo(b.id));
            waiting.ForEach(World.Awake);
        }
    }

    internal void SetActiveQuiet(bool value) => active = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // The [RequireComponent] types that are missing are added first.
    public Component AddComponent(Type type)
    {
        foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (GetComponent(req.type) == null)
            {
                AddComponent(req.type);
            }
        }
        Component c = (Component)Activator.CreateInstance(type);
        Attach(c);
        World.AwakeOrDefer(c);
        return c;
    }

    internal void Attach(Component c)
    {
        c.gameObject = this;
        c.addedFrame = Time.frameCount;
        Component[] next = new Component[comps.Length + 1];
        comps.CopyTo(next, 0);
        next[comps.Length] = c;
        comps = next;
        World.components.Add(c);
        c.OnAttach();
    }

    internal void Detach(Component c) => comps = Array.FindAll(comps, x => !ReferenceEquals(x, c));

    public T GetComponent<T>()
    {
        foreach (Component c in comps)
        {
            if (c is T t)
            {
                return t;
            }
        }
        return default(T);
    }

    public Component GetComponent(Type type) => Array.Find(comps, type.IsInstanceOfType);

    // Self first, then the children depth-first; inactive objects are skipped.
    public T[] GetComponentsInChildren<T>()
    {
        List<T> found = new();
        foreach (GameObject go in transform.Subtree())
        {
            foreach (Component c in go.comps)
            {
                if (c is T t && go.activeInHierarchy)
                {
                    found.Add(t);
                }
            }
        }
        return found.ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        T[] all = GetComponentsInChildren<T>();
        return all.Length > 0 ? all[0] : default(T);
    }

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; (object)t != null; t = t.parent)
        {
            // Inactive objects are searched here too, whereas Unity's GetComponentInParent without
            // includeInactive passes over components on inactive objects.
            T found = t.gameObject.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return default(T);
    }
}
