// Stand-in for the Unity player's loop: keeps the scene's objects, calls the script messages by name
// (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), runs coroutines, destroys
// objects at the end of the frame, loads scenes through the builder the host hands it and closes the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>An engine component that advances with the frame (animation, particles, rigidbodies).</summary>
        public interface ITicking { void Tick(float dt); }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<MonoBehaviour> loading = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool isLoading, building;
        static string pendingLevel;

        /// <summary>Builds the named scene's objects; false when the scene is unknown. Set by the host.</summary>
        public static Func<string, bool> SceneBuilder;
        /// <summary>Scene names in build order, for LoadLevel(int). Set by the host.</summary>
        public static string[] LevelNames = new string[0];
        public static event Action<string> LevelLoaded;

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToArray();
        internal static void Register(GameObject go)
        {
            if (!building) objects.Add(go);
        }

        /// <summary>Runs build without putting the objects it makes in the scene (prefabs).</summary>
        public static T OutsideScene<T>(Func<T> build)
        {
            bool was = building;
            building = true;
            try { return build(); }
            finally { building = was; }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || building || !objects.Contains(c.gameObject)) return;
            if (isLoading) loading.Add(mb);
            else if (c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!objects.Contains(go)) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (nowActive)
                {
                    if (isLoading && loading.Contains(mb)) continue;
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else if (mb.awoken)
                {
                    if (mb.enabled) Call(mb, "OnDisable");
                    mb.coroutines.Clear();
                }
            }
        }

        /// <summary>Calls the named method (any access level) with args, or without them when only a parameterless one exists.</summary>
        public static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name, args.Length) ?? (args.Length > 0 ? Find(mb.GetType(), name, 0) : null);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                // As Unity does: the exception is logged (Debug.LogException, to standard error) and the player goes on.
                Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[(type, name, count)] = found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                if (c.waitFor != null && !c.waitFor.done) return;
                if (c.waitUntil > Time.time) return;
                c.waitFor = null;
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case Coroutine other: c.waitFor = other; continue;
                    case WaitForSeconds wait: c.waitUntil = Time.time + wait.seconds; return;
                    // Any other yielded value, WaitForEndOfFrame included, resumes in the next
                    // frame's coroutine pass after Update, unlike Unity, which resumes
                    // WaitForEndOfFrame at the end of the same frame.
                    default: return;
                }
            }
            c.done = true;
            c.owner.coroutines.Remove(c);
        }

        static IEnumerable<MonoBehaviour> Running() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && !mb.destroyed).ToArray();

        /// <summary>Plays one frame of the given length in seconds (before timeScale).</summary>
        public static void Frame(float seconds)
        {
            Time.BeginFrame(seconds);
            // Physics steps once per frame here and scripts get no FixedUpdate, unlike Unity,
            // which runs both at fixedDeltaTime intervals, zero or more times a frame.
            Physics.Step();
            foreach (GameObject go in SceneObjects().Where(g => g.activeInHierarchy).ToArray())
                foreach (ITicking t in go.components.OfType<ITicking>().ToArray())
                    t.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in Running())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in Running())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (MonoBehaviour mb in Running())
                foreach (Coroutine c in mb.coroutines.ToArray())
                    if (!c.done && mb.coroutines.Contains(c) && mb.isActiveAndEnabled) Step(c);
            foreach (MonoBehaviour mb in Running())
                if (mb.started) Call(mb, "LateUpdate");
            GUI.BeginFrame();
            // OnGUI is called once per frame here, unlike Unity, which calls it once per GUI event
            // (layout, repaint, input) and so often several times a frame.
            foreach (MonoBehaviour mb in Running())
                if (mb.started) Call(mb, "OnGUI");
            GUI.EndFrame();
            foreach (var entry in destroyQueue.ToArray())
                if (entry.Value <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            Input.EndFrame();
            if (pendingLevel != null) LoadNow();
        }

        internal static void QueueDestroy(Object obj, float when) => destroyQueue.Add(new KeyValuePair<Object, float>(obj, when));

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) Detach(c, active);
                go.transform.parent = null;
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                Detach(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
        }

        static void Detach(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabled) Call(mb, "OnDisable");
                Call(mb, "OnDestroy");
                mb.coroutines.Clear();
            }
            c.destroyed = true;
        }

        internal static void RequestLevel(string name) => pendingLevel = name;

        static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            DestroyScene(true);
            Application.loadedLevelName = name;
            Time.LevelLoaded();
            LevelLoaded?.Invoke(name);
            BeginLoad();
            if (SceneBuilder == null || !SceneBuilder(name)) Debug.LogError("Level '" + name + "' could not be loaded");
            EndLoad();
        }

        static void DestroyScene(bool keepDontDestroy)
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !(keepDontDestroy && g.dontDestroy)))
                DestroyNow(go);
        }

        /// <summary>The player quits as Unity's does: every object is destroyed (OnDisable, OnDestroy), then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit is sent before the objects are destroyed, unlike Unity, which
            // sends it to every object first.
            DestroyScene(false);
            PlayerPrefs.Save();
        }

        /// <summary>Between BeginLoad and EndLoad new scripts are not woken, so their fields can be filled first, as a scene file does.</summary>
        public static void BeginLoad() => isLoading = true;
        public static void EndLoad()
        {
            isLoading = false;
            foreach (MonoBehaviour mb in loading.ToArray())
                if (mb.gameObject.activeInHierarchy) Wake(mb);
            loading.Clear();
        }

        /// <summary>Loads the first scene at once (the player's start).</summary>
        public static void Start(string scene)
        {
            pendingLevel = scene;
            LoadNow();
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = isLoading;
            isLoading = true;
            GameObject copy = CloneTree(original, map, original.name + "(Clone)");
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Every instance field is copied, private and non-serialized ones too, with arrays
                // copied element by element, unlike Unity's Instantiate, which copies only
                // serialized fields.
                foreach (FieldInfo f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            isLoading = wasLoading;
            if (!isLoading) EndLoad();
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, string name)
        {
            var copy = new GameObject(name) { tag = original.tag, layer = original.layer };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            if (!original.activeSelf) copy.SetActive(false);
            foreach (Component c in original.components.Skip(1))
            {
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map, child.gameObject.name).transform.SetParent(copy.transform, false);
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is System.Array a)
            {
                var copy = (System.Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        /// <summary>Forgets every object and pending action (a fresh player).</summary>
        public static void Reset()
        {
            // The old player's objects are gone: a reference kept to one compares equal to null.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            destroyQueue.Clear();
            loading.Clear();
            pendingLevel = null;
            Time.Reset();
            Random.InitState(0);
        }
    }
}
