// Stand-in for the game engine's Object (UnityEngine): destroyed objects compare equal to null.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;
        private static int nextId;
        private readonly int instanceId = ++nextId;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return instanceId; }

        private static bool IsAlive(Object po) { return (object)po != null && !po.destroyed; }

        public static implicit operator bool(Object po) { return IsAlive(po); }

        public static bool operator ==(Object pa, Object pb)
        {
            if ((object)pa == null || (object)pb == null || pa.destroyed || pb.destroyed)
                return !IsAlive(pa) && !IsAlive(pb);
            return ReferenceEquals(pa, pb);
        }

        public static bool operator !=(Object pa, Object pb) { return !(pa == pb); }

        public override bool Equals(object pother) { return pother is Object && this == (Object)pother; }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object pobject) { Engine.Destroy(pobject); }

        public static void DontDestroyOnLoad(Object pobject)
        {
            // Anything that is neither a GameObject nor a Component fails the cast here, while
            // Unity also accepts other objects, such as assets; the root is marked here even when
            // a child is passed, while Unity only warns and keeps a non-root object.
            GameObject go = pobject as GameObject ?? ((Component)pobject).gameObject;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T poriginal) where T : Object { return (T)Engine.Clone(poriginal, null, null); }

        public static Object Instantiate(Object poriginal, Vector3 pposition, Quaternion protation)
        {
            return Engine.Clone(poriginal, pposition, protation);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        /// <summary>
        /// Only components on active objects are searched, so a GameObject or another non-component
        /// type always gives null here, while Unity can return any loaded object of the type.
        /// </summary>
        public static Object FindObjectOfType(Type ptype)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (ptype.IsInstanceOfType(c) && !c.destroyed)
                        return c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed)
                        list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }
    }
}
