// Stand-in for the engine's Component, Behaviour and MonoBehaviour (stubs/, see README): plain code, no editor.
using System;
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal bool awoken;
    internal bool started;
    internal int addedFrame;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    // Hooks for the physics registry.
    internal virtual void OnAttach()
    {
    }

    internal virtual void OnDetach()
    {
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public Component GetComponent(Type type) => gameObject.GetComponent(type);

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    // Runs the routine up to its first yield now; the frame loop resumes it later.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine co = new Coroutine(this, routine ?? throw new ArgumentNullException(nameof(routine)));
        World.coroutines.Add(co);
        co.Resume();
        return co;
    }

    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null)
        {
            routine.done = true;
        }
    }
}
