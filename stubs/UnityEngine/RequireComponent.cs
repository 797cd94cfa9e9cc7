// Stand-in for the game engine's RequireComponent attribute (UnityEngine): AddComponent adds these first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type prequiredComponent) { m_Type0 = prequiredComponent; }

        public RequireComponent(Type prequiredComponent, Type prequiredComponent2) : this(prequiredComponent) { m_Type1 = prequiredComponent2; }
    }
}
