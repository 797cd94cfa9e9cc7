// The engine stand-in's own entries (not engine API): scenes, prefabs, resources, frames and input
// for the start program and the tests, and the life cycle of objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private sealed class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        internal static readonly List<BoxCollider> Colliders = new List<BoxCollider>();
        internal static readonly List<Camera> Cameras = new List<Camera>();
        internal static readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        internal static bool AssetMode;

        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>();
        private static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<GameObject> destroys = new List<GameObject>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static List<GameObject> building;
        private static int pendingScene = -1;
        private static bool dirty;
        private static bool inFrame;

        #region Own entries

        public static void RegisterScene(int pbuildIndex, Action pbuild) { scenes[pbuildIndex] = pbuild; }

        public static void LoadScene(int pbuildIndex)
        {
            DestroyRoots(false);
            building = new List<GameObject>();
            scenes[pbuildIndex]();
            List<GameObject> built = building;
            building = null;
            foreach (GameObject go in built)
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                        Wake(c);
                }
            }
        }

        /// <summary>
        /// The end of the program: every object is destroyed, as the engine does when the application ends.
        /// </summary>
        public static void Quit() { DestroyRoots(true); }

        public static void RegisterResource(string ppath, Object passet) { Resources[ppath] = passet; }

        public static GameObject CreatePrefab(string ppath, Func<GameObject> pbuild)
        {
            bool was = AssetMode;
            AssetMode = true;
            try
            {
                GameObject go = pbuild();
                Resources[ppath] = go;
                return go;
            }
            finally
            {
                AssetMode = was;
            }
        }

        public static string PrefsFile
        {
            get { return PlayerPrefs.file; }
            set { PlayerPrefs.Open(value); }
        }

        public static void PressKey(KeyCode pkey) { Input.nextKeys.Add(pkey); }

        public static void AddTouch(Touch ptouch) { Input.nextTouches.Add(ptouch); }

        public static void SetScreen(int pwidth, int pheight, float pdpi)
        {
            Screen.width = pwidth;
            Screen.height = pheight;
            Screen.dpi = pdpi;
        }

        public static void Frame(float pdeltaTime = 1f / 60f)
        {
            inFrame = true;
            Time.deltaTime = pdeltaTime;
            Time.time += pdeltaTime;
            Input.NextFrame();

            RunStarts();
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            // Physics.Step runs here after Update, invokes and coroutines, while the engine runs
            // its fixed-step physics before Update.
            Physics.Step();
            CallAll("LateUpdate");
            RunDestroys();
            inFrame = false;

            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                LoadScene(scene);
            }
        }

        #endregion

        #region Life cycle

        /// <summary>
        /// Outside Frame the scene is built at once, and inside a frame it is built when that frame
        /// ends; the engine's LoadScene never builds immediately and completes the load in the next
        /// frame.
        /// </summary>
        internal static void RequestScene(int pbuildIndex)
        {
            if (inFrame)
                pendingScene = pbuildIndex;
            else
                LoadScene(pbuildIndex);
        }

        internal static void Register(GameObject pgo)
        {
            if (pgo.isAsset)
                return;
            Objects.Add(pgo);
            if (building != null)
                building.Add(pgo);
        }

        internal static void Attach(GameObject pgo, Component pcomponent)
        {
            pcomponent.go = pgo;
            pgo.components.Add(pcomponent);
        }

        internal static void Added(Component pcomponent)
        {
            if (pcomponent.go.isAsset)
                return;
            if (pcomponent is Behaviour)
                Behaviours.Add((Behaviour)pcomponent);
            if (pcomponent is BoxCollider)
                Colliders.Add((BoxCollider)pcomponent);
            if (pcomponent is Camera)
                Cameras.Add((Camera)pcomponent);
            if (building == null && pcomponent.go.activeInHierarchy)
                Wake(pcomponent);
        }

        private static void Wake(Component pcomponent)
        {
            if (pcomponent.destroyed || !pcomponent.go.activeInHierarchy)
                return;
            if (awoken.Add(pcomponent))
                Call(pcomponent, "Awake", null, false);
            Behaviour b = pcomponent as Behaviour;
            if (b != null && b.enabled && !pcomponent.destroyed && pcomponent.go.activeInHierarchy)
                Call(b, "OnEnable", null, false);
        }

        internal static void ActiveChanged(GameObject pgo, bool pwasActive)
        {
            Recompute(pgo);
            bool now = pgo.activeInHierarchy;
            if (now == pwasActive || pgo.isAsset || building != null)
                return;
            Propagate(pgo, now, true);
        }

        private static void Recompute(GameObject pgo)
        {
            Transform parent = pgo.transform.parent;
            pgo.hierActive = pgo.activeSelf && (parent == null || parent.gameObject.hierActive);
            foreach (Transform child in pgo.transform.children)
                Recompute(child.gameObject);
        }

        private static void Propagate(GameObject pgo, bool pactivating, bool proot)
        {
            if (!proot && !pgo.activeSelf)
                return;
            foreach (Component c in pgo.components.ToArray())
            {
                if (pactivating)
                    Wake(c);
                else
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && awoken.Contains(b))
                        Call(b, "OnDisable", null, false);
                    if (c is MonoBehaviour)
                        StopCoroutines((MonoBehaviour)c);
                }
            }
            foreach (Transform child in pgo.transform.children.ToArray())
                Propagate(child.gameObject, pactivating, false);
        }

        internal static void EnabledChanged(Behaviour pbehaviour)
        {
            if (pbehaviour.go == null || pbehaviour.go.isAsset || !awoken.Contains(pbehaviour) || !pbehaviour.go.activeInHierarchy)
                return;
            Call(pbehaviour, pbehaviour.enabled ? "OnEnable" : "OnDisable", null, false);
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                for (int i = 0; i < Behaviours.Count; i++)
                {
                    Behaviour b = Behaviours[i];
                    if (b is MonoBehaviour && !b.destroyed && b.enabled && b.go.activeInHierarchy && awoken.Contains(b) && started.Add(b))
                    {
                        // Call discards the return value, so a Start declared as IEnumerator only
                        // creates its enumerator and its body never runs; the engine runs such a
                        // Start as a coroutine.
                        Call(b, "Start", null, false);
                        any = true;
                    }
                }
            }
        }

        private static void CallAll(string pmethod)
        {
            int count = Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                Behaviour b = Behaviours[i];
                if (b is MonoBehaviour && !b.destroyed && b.enabled && b.go.activeInHierarchy && started.Contains(b))
                    Call(b, pmethod, null, false);
            }
        }

        internal static bool Call(Component ptarget, string pmethod, object pvalue, bool pwithValue)
        {
            MethodInfo m = FindMethod(ptarget.GetType(), pmethod, pwithValue);
            if (m == null)
                return false;
            try
            {
                m.Invoke(ptarget, m.GetParameters().Length == 1 ? new[] { pvalue } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type ptype, string pname, bool pwithValue)
        {
            string key = ptype.FullName + ":" + pname + ":" + pwithValue;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            MethodInfo none = null, one = null;
            for (Type t = ptype; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != pname || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null)
                        none = m;
                    if (n == 1 && one == null)
                        one = m;
                }
                if (none != null || one != null)
                    break;
            }
            found = pwithValue && one != null ? one : none ?? (pwithValue ? one : null);
            methods[key] = found;
            return found;
        }

        #endregion

        #region Destroy

        internal static void Destroy(Object pobject)
        {
            if ((object)pobject == null || pobject.destroyed)
                return;
            // Only a GameObject goes through the deferred teardown. Destroying any other object
            // just sets its flag: a component gets no OnDisable or OnDestroy and stays in its
            // object's component list, while the engine calls both and removes it at the end of
            // the frame.
            if (pobject is GameObject)
                destroys.Add((GameObject)pobject);
            else
                pobject.destroyed = true;
        }

        private static void RunDestroys()
        {
            foreach (GameObject go in destroys.ToArray())
            {
                destroys.Remove(go);
                DestroyNow(go);
            }
            if (!dirty)
                return;
            dirty = false;
            Behaviours.RemoveAll(b => b.destroyed);
            Colliders.RemoveAll(c => c.destroyed);
            Cameras.RemoveAll(c => c.destroyed);
            Objects.RemoveAll(o => o.destroyed);
        }

        private static void DestroyRoots(bool pall)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && (pall || !go.dontDestroyOnLoad))
                    DestroyNow(go);
            }
        }

        private static void DestroyNow(GameObject pgo)
        {
            if (pgo.destroyed)
                return;
            if (pgo.activeInHierarchy)
                Propagate(pgo, false, true);
            DestroyTree(pgo);
            if (pgo.transform.parent != null)
                pgo.transform.parent.children.Remove(pgo.transform);
            if (!inFrame)
                RunDestroys();
        }

        private static void DestroyTree(GameObject pgo)
        {
            foreach (Transform child in pgo.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in pgo.components.ToArray())
            {
                if (awoken.Contains(c))
                    Call(c, "OnDestroy", null, false);
                Forget(c);
            }
            pgo.destroyed = true;
            dirty = true;
        }

        private static void Forget(Component pcomponent)
        {
            dirty = true;
            pcomponent.destroyed = true;
            awoken.Remove(pcomponent);
            Behaviour b = pcomponent as Behaviour;
            if (b != null)
                started.Remove(b);
            if (pcomponent is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)pcomponent);
                CancelInvoke((MonoBehaviour)pcomponent, null);
            }
        }

        #endregion

        #region Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour ptarget, string pmethod, float ptime, float prepeat)
        {
            invokes.Add(new InvokeCall { target = ptarget, method = pmethod, time = Time.time + ptime, repeat = prepeat });
        }

        internal static void CancelInvoke(MonoBehaviour ptarget, string pmethod)
        {
            invokes.RemoveAll(i => i.target == (object)ptarget && (pmethod == null || i.method == pmethod));
        }

        private static void RunInvokes()
        {
            foreach (InvokeCall i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i))
                    continue;
                if (i.repeat > 0f)
                    i.time += i.repeat;
                else
                    invokes.Remove(i);
                Call(i.target, i.method, null, false);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour powner, IEnumerator proutine)
        {
            if (!powner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + powner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = powner, routine = proutine };
            Step(c);
            if (!c.done)
                coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour powner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)powner)
                    c.stopped = true;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.done)
                    continue;
                if (c.resumeTime > Time.time)
                    continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.stopped || c.done);
        }

        private static void Step(Coroutine pc)
        {
            pc.resumeTime = 0f;
            bool more;
            try
            {
                more = pc.routine.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
                pc.done = true;
                return;
            }
            if (pc.stopped)
                return;
            if (!more)
            {
                pc.done = true;
                return;
            }
            object y = pc.routine.Current;
            // Only WaitForSeconds delays the routine here. Every other yielded value, including a
            // nested Coroutine, resumes the routine in the next frame, while the engine waits for
            // a nested coroutine to finish.
            if (y is WaitForSeconds)
                pc.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
        }

        #endregion

        #region Instantiate

        internal static Object Clone(Object poriginal, Vector3? pposition, Quaternion? protation)
        {
            GameObject source = poriginal as GameObject ?? ((Component)poriginal).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> created = new List<GameObject>();
            bool deferred = AssetMode || building != null;
            List<GameObject> wasBuilding = building;
            if (!deferred)
                building = created;
            GameObject root;
            try
            {
                root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    Cloner.CopyFields(pair.Key, pair.Value, map);
                root.transform.localPosition = pposition ?? source.transform.position;
                root.transform.localRotation = protation ?? source.transform.rotation;
            }
            finally
            {
                building = wasBuilding;
            }
            if (!deferred)
            {
                foreach (GameObject go in created)
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        foreach (Component c in go.components.ToArray())
                            Wake(c);
                    }
                }
            }
            return map[poriginal];
        }

        private static GameObject CloneTree(GameObject psource, Dictionary<Object, Object> pmap)
        {
            GameObject go = new GameObject(psource.name);
            go.layer = psource.layer;
            go.tag = psource.tag;
            if (!psource.activeSelf)
                go.SetActive(false);
            pmap[psource] = go;
            pmap[psource.transform] = go.transform;
            foreach (Component c in psource.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, copy);
                Added(copy);
                pmap[c] = copy;
            }
            foreach (Transform child in psource.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, pmap);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        #endregion
    }
}
