// Stand-in for the engine's inspector attributes (stubs/, see README): markers; AddComponent honours RequireComponent.
using System;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute : Attribute
{
    /// <summary>
    /// Drops the header text, which Unity keeps in a public header field.
    /// </summary>
    public HeaderAttribute(string header)
    {
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
public class RequireComponent : Attribute
{
    internal readonly Type type;

    public RequireComponent(Type requiredComponent)
    {
        type = requiredComponent;
    }
}
