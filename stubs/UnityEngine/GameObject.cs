// Stand-in for the game engine's GameObject (UnityEngine): components, hierarchy activation, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        private bool active = true;
        internal bool hierActive = true;
        private Transform trans;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string pname)
        {
            name = pname;
            isAsset = Engine.AssetMode;
            trans = new Transform();
            Engine.Attach(this, trans);
            Engine.Register(this);
        }

        public Transform transform { get { return trans; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return hierActive; } }

        public void SetActive(bool pvalue)
        {
            if (active == pvalue)
                return;
            bool was = activeInHierarchy;
            active = pvalue;
            Engine.ActiveChanged(this, was);
        }

        /// <summary>
        /// Only a whole name matches here, while Unity also reads a name that contains '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string pname)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == pname && go.activeInHierarchy && !go.destroyed)
                    return go;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type ptype)
        {
            foreach (RequireComponent req in ptype.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                        AddComponent(t);
                }
            }
            Component c = (Component)Activator.CreateInstance(ptype, true);
            Engine.Attach(this, c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type ptype)
        {
            foreach (Component c in components)
            {
                if (ptype.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool pincludeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, pincludeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject pgo, bool pincludeInactive, List<T> plist)
        {
            if (!pincludeInactive && !pgo.activeInHierarchy)
                return;
            plist.AddRange(pgo.GetComponents<T>());
            foreach (Transform child in pgo.transform)
                Collect(child.gameObject, pincludeInactive, plist);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string pmethodName) { SendMessage(pmethodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string pmethodName, SendMessageOptions poptions) { SendMessage(pmethodName, null, poptions); }

        public void SendMessage(string pmethodName, object pvalue) { SendMessage(pmethodName, pvalue, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string pmethodName, object pvalue, SendMessageOptions poptions)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Engine.Call(c, pmethodName, pvalue, true);
            }
            if (!received && poptions == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + pmethodName + " has no receiver!");
        }
    }
}
