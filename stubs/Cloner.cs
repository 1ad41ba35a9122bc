// Stand-in for the engine's Instantiate (stubs/, see README): copies a hierarchy and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

internal static class Cloner
{
    static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new();

    // With a parent the copy keeps the original's local position; with a position it goes there;
    // otherwise it goes where the original is. Awake runs on the copy before this returns.
    internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion rotation)
    {
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (Object.IsNull(original) || (object)source == null)
        {
            throw new ArgumentException("Only a live GameObject or component can be instantiated.");
        }
        Dictionary<Object, Object> map = new();
        List<Component> made = new();
        GameObject root = CopyTree(source, map, made);
        root.name = source.name + "(Clone)";
        foreach (KeyValuePair<Object, Object> pair in map)
        {
            if (pair.Key is Component from && !(from is Transform))
            {
                CopyFields(from, (Component)pair.Value, map);
            }
        }
        if (!Object.IsNull(parent))
        {
            root.transform.SetParentKeepLocal(parent);
        }
        else if (position.HasValue)
        {
            root.transform.position = position.Value;
            root.transform.rotation = rotation;
        }
        else
        {
            root.transform.position = source.transform.position;
        }
        made.ForEach(World.AwakeOrDefer);
        return map[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> made)
    {
        GameObject copy = new GameObject(source.name);
        copy.tag = source.tag;
        copy.layer = source.layer;
        copy.SetActiveQuiet(source.activeSelf);
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.rotation = source.transform.rotation;
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.comps)
        {
            if (!(c is Transform))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(n);
                map[c] = n;
                made.Add(n);
            }
        }
        foreach (Transform child in source.transform.children.ToArray())
        {
            CopyTree(child.gameObject, map, made).transform.SetParentKeepLocal(copy.transform);
        }
        return copy;
    }

    static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
    {
        if (from is Behaviour b)
        {
            ((Behaviour)to).enabled = b.enabled;
        }
        foreach (FieldInfo f in Fields(from.GetType()))
        {
            f.SetValue(to, CopyValue(f.GetValue(from), map));
        }
    }

    // Game scripts: public and [SerializeField] fields, as the engine serializes them. The
    // stand-in's own components: every field. Delegates are never copied.
    static List<FieldInfo> Fields(Type type)
    {
        List<FieldInfo> list;
        if (fieldCache.TryGetValue(type, out list))
        {
            return list;
        }
        list = [];
        for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            bool standIn = t.Assembly == typeof(Object).Assembly;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
                if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && (standIn || serialized))
                {
                    list.Add(f);
                }
            }
        }
        return fieldCache[type] = list;
    }

    // References into the copied hierarchy point at the copies; arrays, lists and dictionaries are new.
    static object CopyValue(object value, Dictionary<Object, Object> map)
    {
        Object mapped;
        if (value is Object o)
        {
            return map.TryGetValue(o, out mapped) ? mapped : o;
        }
        if (value is Array array)
        {
            Array copy = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
            {
                copy.SetValue(CopyValue(array.GetValue(i), map), i);
            }
            return copy;
        }
        bool generic = value != null && value.GetType().IsGenericType;
        if (generic && value is IList list)
        {
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                copy.Add(CopyValue(item, map));
            }
            return copy;
        }
        // Dictionaries are copied here, though Unity does not serialize dictionary fields, so its
        // copy keeps whatever the new instance's own initializers give.
        if (generic && value is IDictionary dict)
        {
            IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
            foreach (DictionaryEntry e in dict)
            {
                copy[e.Key] = CopyValue(e.Value, map);
            }
            return copy;
        }
        // Any other class instance is shared between the original and the copy here, whereas Unity
        // gives the copy its own instance of a [Serializable] class field.
        return value;
    }
}
