// Stand-in for the engine's inner loop (stubs/, see README): the object registry, messages, the frame, destroys and scene loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class World
{
    // Slack for comparing sums of 0.02 s steps.
    internal const float Epsilon = 1e-4f;

    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Component> components = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static readonly List<KeyValuePair<string, Action>> scenes = new();
    internal static readonly List<AsyncOperation> loads = new();
    internal static string sceneName;
    internal static int prefabDepth;
    internal static bool building;

    static readonly List<KeyValuePair<Object, float>> destroyQueue = new();
    static List<Component> deferred = new();
    static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new();

    internal static bool IsLive(Component c) => !Object.IsNull(c) && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy;

    // Awake now, after the scene build, or once the object is turned on; never on a prefab.
    internal static void AwakeOrDefer(Component c)
    {
        if (building && !c.gameObject.isPrefab)
        {
            deferred.Add(c);
        }
        else if (!building && c.gameObject.activeInHierarchy)
        {
            Awake(c);
        }
    }

    internal static void Awake(Component c)
    {
        if (!c.awoken && !Object.IsNull(c) && !c.gameObject.isPrefab)
        {
            c.awoken = true;
            Send(c, "Awake", null);
        }
    }

    // A message by name on the class or a base class, private ones included; null if none.
    static MethodInfo Find(Type type, string name, Type argType)
    {
        MethodInfo found;
        if (messages.TryGetValue((type, name, argType), out found))
        {
            return found;
        }
        for (Type t = type; t != null && found == null; t = t.BaseType)
        {
            found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                m => m.Name == name && Fits(m.GetParameters(), argType));
        }
        return messages[(type, name, argType)] = found;
    }

    static bool Fits(ParameterInfo[] ps, Type argType) =>
        argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType);

    // Only behaviours get messages; exceptions reach the caller unwrapped.
    internal static void Send(Component c, string name, object arg)
    {
        MethodInfo m = c is Behaviour ? Find(c.GetType(), name, arg?.GetType()) : null;
        m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
    }

    internal static void SendToObject(GameObject go, string name, object arg)
    {
        foreach (Component c in go.comps)
        {
            if (!Object.IsNull(c))
            {
                Send(c, name, arg);
            }
        }
    }

    internal static void Step()
    {
        MainThread.Enter();
        Time.frames++;
        foreach (Component c in components.ToArray())
        {
            // Components added during a frame start in the next one.
            if (!c.started && c.awoken && c.addedFrame < Time.frameCount && Runs(c))
            {
                c.started = true;
                Send(c, "Start", null);
            }
        }
        // FixedUpdate and the physics step run exactly once per frame, unlike Unity, which runs
        // them zero or more times a frame to keep a fixed timestep.
        Phase("FixedUpdate");
        Physics2DStep.Step();
        Physics.Step();
        Phase("Update");
        MainThread.Run();
        RunCoroutines(co => co.Ready);
        Phase("LateUpdate");
        RunCoroutines(co => co.AtEndOfFrame);
        RunDueDestroys();
        // A requested load finishes at the end of the frame it was asked for, unlike Unity, where
        // LoadSceneAsync completes over later frames.
        while (loads.Count > 0)
        {
            AsyncOperation op = loads[0];
            loads.RemoveAt(0);
            Load(op.buildIndex);
            op.isDone = true;
        }
    }

    static bool Runs(Component c) => c is Behaviour b && b.enabled && IsLive(c);

    static void Phase(string message)
    {
        foreach (Component c in components.ToArray())
        {
            if (c.started && Runs(c))
            {
                Send(c, message, null);
            }
        }
    }

    // Over a snapshot, so each routine is resumed at most once per pass.
    static void RunCoroutines(Predicate<Coroutine> due)
    {
        foreach (Coroutine co in coroutines.ToArray())
        {
            if (due(co))
            {
                co.Resume();
            }
        }
        coroutines.RemoveAll(co => co.Dead);
    }

    internal static void QueueDestroy(Object obj, float due) => destroyQueue.Add(new KeyValuePair<Object, float>(obj, due));

    static void RunDueDestroys()
    {
        int i;
        while ((i = destroyQueue.FindIndex(e => e.Value <= Time.time + Epsilon)) >= 0)
        {
            Object obj = destroyQueue[i].Key;
            destroyQueue.RemoveAt(i);
            DestroyNow(obj);
        }
        components.RemoveAll(c => c.destroyed);
        objects.RemoveAll(g => g.destroyed);
    }

    // OnDestroy runs for every awoken behaviour first, while all of them still compare non-null.
    static void DestroyNow(Object obj)
    {
        GameObject go = obj as GameObject;
        Component alone = obj as Component;
        if (Object.IsNull(obj) || alone is Transform)
        {
            return;
        }
        List<GameObject> tree = go != null ? go.transform.Subtree() : new List<GameObject>();
        List<Component> doomed = new();
        tree.ForEach(g => doomed.AddRange(g.comps));
        if (alone != null)
        {
            doomed.Add(alone);
        }
        foreach (Component c in doomed)
        {
            if (c.awoken && !c.destroyed)
            {
                c.awoken = false;
                Send(c, "OnDestroy", null);
            }
        }
        foreach (Component c in doomed)
        {
            c.OnDetach();
            c.destroyed = true;
        }
        tree.ForEach(g => g.destroyed = true);
        go?.transform.SetParentKeepLocal(null);
        alone?.gameObject.Detach(alone);
        obj.destroyed = true;
    }

    internal static int SceneIndex(string name)
    {
        int index = scenes.FindIndex(s => s.Key == name);
        return index >= 0 ? index : throw new ArgumentException("No scene named '" + name + "' was added.");
    }

    // Destroys what is not kept, builds the scene, then runs the deferred Awakes in creation order.
    internal static void Load(int index)
    {
        MainThread.Enter();
        if (index < 0 || index >= scenes.Count)
        {
            throw new ArgumentException("No scene with build index " + index + ".");
        }
        foreach (GameObject go in objects.ToArray())
        {
            if (!go.destroyed && !go.isPrefab && !go.kept && (object)go.transform.parent == null)
            {
                DestroyNow(go);
            }
        }
        sceneName = scenes[index].Key;
        deferred = [];
        building = true;
        try
        {
            scenes[index].Value();
        }
        finally
        {
            building = false;
        }
        foreach (Component c in deferred.ToArray())
        {
            if (!Object.IsNull(c) && c.gameObject.activeInHierarchy)
            {
                Awake(c);
            }
        }
        deferred.Clear();
        // Destroys asked for by those Awakes (duplicate singletons) happen before any Start.
        RunDueDestroys();
    }

    // Empties everything with no messages; whatever is still referenced compares null.
    internal static void Reset()
    {
        MainThread.Enter();
        objects.ForEach(go => go.destroyed = true);
        components.ForEach(c => c.destroyed = true);
        objects.Clear();
        components.Clear();
        coroutines.Clear();
        scenes.Clear();
        loads.Clear();
        destroyQueue.Clear();
        deferred.Clear();
        sceneName = null;
        prefabDepth = 0;
        building = false;
        Time.frames = 0;
    }
}
