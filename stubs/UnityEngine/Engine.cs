// Stand-in for the Unity engine: the player loop, messages, coroutines, Invoke, Instantiate,
// Destroy and scene loading. Engine is the stand-in's own API, through which a host program plays
// Unity's part: it registers scene builders, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The fixed length of one frame, in seconds of unscaled time.</summary>
        public const float frameLength = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, MethodInfo, double>> invokes = new List<Tuple<MonoBehaviour, MethodInfo, double>>();
        static readonly List<Tuple<Object, double>> destroys = new List<Tuple<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static AsyncOperation loading;
        static int pendingLoad = -1;
        static int frame;
        static double time;
        internal static int activeScene = -1;
        internal static bool building;

        /// <summary>Registers a scene builder; scenes take build indices in the order added.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Makes an object outside any scene, as a prefab is: it gets no messages.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        /// <summary>Destroys every object and forgets the scenes and the clock, as a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent is null) Destroy(go);
            objects.Clear(); scenes.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            loading = null; pendingLoad = -1; activeScene = -1; frame = 0; time = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Application.quitRequested = false;
            Input.keys.Clear();
        }

        /// <summary>Every live object in the loaded scenes (not prefabs), in creation order.</summary>
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (go.InScene) list.Add(go);
            return list;
        }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < scenes.Count; i++)
                if (scenes[i].Key == name) return i;
            throw new ArgumentException("Scene '" + name + "' is not in the build");
        }
        internal static string SceneName(int index) { return index < 0 ? "" : scenes[index].Key; }

        internal static void RequestLoad(int index) { if (index < 0 || index >= scenes.Count) throw new ArgumentException("No scene " + index); pendingLoad = index; }
        internal static AsyncOperation RequestLoadAsync(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("No scene " + index);
            loading = new AsyncOperation { scene = index };
            return loading;
        }

        /// <summary>Loads a scene at once: destroys what DontDestroyOnLoad does not keep, runs the
        /// builder with messages held back, then wakes each active object in creation order.</summary>
        public static void LoadScene(string name) { Load(SceneIndex(name)); }

        static void Load(int index)
        {
            foreach (GameObject go in SceneObjects())
                if (go && go.transform.parent is null && !go.persistent) Destroy(go);
            activeScene = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            List<GameObject> made = objects.GetRange(first, objects.Count - first);
            foreach (GameObject go in made)
                if (go.InScene && go.activeInHierarchy) Wake(go, false);
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate,
        /// then scene loads and timed destroys.</summary>
        public static void Frame()
        {
            frame++;
            // Unity's deltaTime measures the real length of the frame, but here every frame
            // advances by frameLength times timeScale: 0.02 at scale 1, and 0 while paused at
            // scale 0, so Invoke delays, WaitForSeconds and timed destroys also stop while paused.
            Time.deltaTime = frameLength * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;

            List<MonoBehaviour> pending;
            while ((pending = Live(true)).Count > 0)
                foreach (MonoBehaviour mb in pending)
                    if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
            // FixedUpdate runs exactly once per frame here. Unity calls it on its own fixed
            // timestep, zero or more times per rendered frame.
            foreach (MonoBehaviour mb in Live(false)) if (mb.live) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Live(false)) if (mb.live) Send(mb, "Update");

            foreach (var inv in invokes.ToArray())
            {
                if (inv.Item3 > time + 1e-6) continue;
                invokes.Remove(inv);
                if (inv.Item1) Call(inv.Item1, inv.Item2);
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (frame >= c.waitFrame && time + 1e-6 >= c.waitUntil) Step(c);
            }
            routines.RemoveAll(c => c.done);
            foreach (MonoBehaviour mb in Live(false)) if (mb.live) Send(mb, "LateUpdate");

            if (loading != null)
            {
                AsyncOperation op = loading;
                // Progress rises in fixed steps of 0.1 per frame: from 0 it reaches 0.9 after nine
                // frames and loads on the next frame if activation is allowed. In Unity, progress
                // follows the actual loading work.
                if (op.progress < 0.9f) op.progress = Mathf.Round(op.progress * 10 + 1) / 10f;
                else if (op.allowSceneActivation)
                {
                    loading = null;
                    Load(op.scene);
                    op.progress = 1; op.isDone = true;
                }
            }
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; Load(i); }
            foreach (var d in destroys.ToArray())
                if (d.Item2 <= time + 1e-6) { destroys.Remove(d); Destroy(d.Item1); }
            Input.keys.Clear();
        }

        static List<MonoBehaviour> Live(bool unstarted)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.live && (!unstarted || !mb.started)) list.Add(mb);
            return list;
        }

        static MethodInfo Method(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            return m;
        }

        static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = Method(mb.GetType(), message);
            if (m != null) Call(mb, m);
        }

        /// <summary>Calls a method as Unity does: an exception is logged and play goes on.</summary>
        public static object Call(object target, MethodInfo m, params object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Debug.Log("Exception: " + ex.InnerException);
                return null;
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb && mb.enabled && !mb.live && mb.gameObject.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
        }

        static void Wake(GameObject go, bool children)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go || !go.activeInHierarchy) return;
                if (c is MonoBehaviour mb && mb) Wake(mb);
            }
            if (children)
                foreach (Transform t in go.transform.children.ToArray())
                    if (t && t.gameObject.activeSelf) Wake(t.gameObject, true);
        }

        static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            foreach (Coroutine c in routines)
                if (!(c.owner is null) && c.owner.gameObject == (object)go) c.done = true;
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) Sleep(t.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (building || !go.InScene || before == go.activeInHierarchy) return;
            if (before) Sleep(go); else Wake(go, true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour mb) || !mb.gameObject.InScene || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour mb && c.gameObject.InScene && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                // Teardown happens at once here: OnDisable and OnDestroy are sent and the object
                // leaves the lists before this returns. Unity's Object.Destroy finishes
                // destruction only after the current Update loop.
                if (go.InScene && go.activeInHierarchy) Sleep(go);
                Kill(go);
                if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && go.InScene) Send(mb, "OnDestroy");
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
            go.m_Destroyed = true;
            foreach (Component c in go.components) c.m_Destroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(i => i.Item1.gameObject == (object)go);
            foreach (Coroutine c in routines)
                if (!(c.owner is null) && c.owner.gameObject == (object)go) c.done = true;
        }

        internal static void DestroyLater(Object obj, float t) { destroys.Add(Tuple.Create(obj, time + t)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return c;
            }
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex)
            {
                c.done = true;
                Debug.Log("Exception: " + ex);
                return;
            }
            c.waitFrame = frame + 1;
            // Only WaitForSeconds is recognised. Any other yielded value, including a nested
            // coroutine, resumes the routine on the next frame, while Unity waits for a yielded
            // coroutine to finish.
            c.waitUntil = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in routines)
                if (c.routine == routine) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay)
        {
            MethodInfo m = Method(owner.GetType(), name);
            if (m == null) { Debug.Log("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(Tuple.Create(owner, m, time + delay));
        }

        /// <summary>Copies a GameObject with its children and the serialized fields of its
        /// components; references inside the copied hierarchy point at the copies.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (!building && copy.activeSelf) Wake(copy, true);
            return original is GameObject ? (T)(object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) copy.SetActive(false);
            if (parent != null) copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (Transform t in source.transform.children) CloneTree(t.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Fields marked [System.NonSerialized] and fields of types Unity cannot serialize,
            // such as a Dictionary, are still copied here. Unity leaves them at the values set by
            // the new object's own initialisers, whereas here the clone shares the original's
            // reference.
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) copy.Add(Remap(o, map));
                return copy;
            }
            return value;
        }
    }
}
