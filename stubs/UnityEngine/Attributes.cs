// Stand-in for Unity's script attributes: inspector hints with no effect here; RequireComponent is honoured by
// AddComponent, SerializeField by Instantiate.
using System;

namespace UnityEngine
{
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;
        /// <summary>
        /// Only one required type is taken here, kept in type; Unity's RequireComponent also takes
        /// two or three, in m_Type0 to m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class SerializeField : Attribute { }

    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
