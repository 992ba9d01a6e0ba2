// Stand-in for the Unity engine's player loop. Not part of Unity's API: this is the handle a host program
// (examples/Host, the tests) uses to do Unity's part. It keeps the scene, resource, tag and layer tables, runs
// simulated frames in Unity's order, sends the messages, runs coroutines and Invoke timers, destroys objects
// and copies object trees for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly string[] builtinTags = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
        private static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<string> Tags = new HashSet<string>(builtinTags);
        internal static readonly string[] Layers = new string[32];

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
        private static readonly List<Component> pendingAwake = new List<Component>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        private static int deferDepth;
        private static bool inFrame;
        internal static bool InFixedStep;
        internal static bool BuildingAssets;
        internal static string ActiveScene = string.Empty;

        internal static int FrameCount;
        internal static int FixedStepCount;
        internal static double GameTime;
        internal static double FixedTime;
        internal static double RealTime;
        internal static float DeltaTime;
        private static double fixedAccumulator;

        /// <summary>Raised by Reset, so the plug-in stand-ins can drop their state too.</summary>
        internal static event Action Resetting;

        static Engine()
        {
            Array.Copy(builtinLayers, Layers, builtinLayers.Length);
        }

        #region Tables the host fills
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void AddResource(string path, Object asset) => resources[path] = asset;

        internal static Object LoadResource(string path)
        {
            Object asset;
            return resources.TryGetValue(path, out asset) ? asset : null;
        }

        public static void AddTag(params string[] tags) => Tags.UnionWith(tags);

        /// <summary>Gives the layer the first free user index (8 and up) and returns it.</summary>
        public static int AddLayer(string name)
        {
            int index = Array.IndexOf(Layers, name);
            if (index >= 0) return index;
            index = Array.IndexOf(Layers, null, 8);
            Layers[index] = name;
            return index;
        }

        public static void SetKey(KeyCode key, bool down) => Input.Set(key, down);

        public static void SetApplication(string identifier, string version)
        {
            Application.identifier = identifier;
            Application.version = version;
        }

        /// <summary>Builds an asset (a prefab): the objects made by build get no messages and are not in any scene.</summary>
        public static T Asset<T>(Func<T> build)
        {
            bool was = BuildingAssets;
            BuildingAssets = true;
            try { return build(); }
            finally { BuildingAssets = was; }
        }
        #endregion

        #region Frames
        /// <summary>Runs one frame of 1/60 s real time (scaled by Time.timeScale for game time).</summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                FrameCount++;
                RealTime += FrameTime;
                DeltaTime = FrameTime * Time.timeScale;
                GameTime += DeltaTime;

                foreach (var load in pendingLoads.ToArray())
                {
                    pendingLoads.Remove(load);
                    LoadScene(load.Key);
                    load.Value.isDone = true;
                }

                fixedAccumulator += DeltaTime;
                // There is no cap like Unity's Time.maximumDeltaTime, so with a large timeScale
                // one frame runs as many fixed steps as its scaled time holds. For example,
                // timeScale 3 gives 0.05 s, which is two steps of 0.02 s with 0.01 s carried over.
                while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    FixedTime += Time.fixedDeltaTime;
                    FixedStepCount++;
                    InFixedStep = true;
                    try
                    {
                        foreach (MonoBehaviour mb in behaviours.ToArray())
                            if (mb.started && Live(mb)) Send(mb, "FixedUpdate");
                        Physics.Step();
                        RunCoroutines(Phase.Fixed);
                    }
                    finally { InFixedStep = false; }
                }

                // Start runs only after this frame's fixed steps, and FixedUpdate needs started,
                // so a new behaviour gets no FixedUpdate until the next frame. Unity calls Start
                // before the first FixedUpdate.
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.started && mb.awoken && Live(mb))
                    {
                        mb.started = true;
                        Send(mb, "Start");
                    }
                }
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.started && Live(mb)) Send(mb, "Update");
                RunCoroutines(Phase.Update);
                RunTimers();
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.started && Live(mb)) Send(mb, "LateUpdate");
                RunCoroutines(Phase.EndOfFrame);
                Input.EndFrame();

                foreach (Object obj in pendingDestroy.ToArray()) DestroyNow(obj);
                pendingDestroy.Clear();
                objects.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            finally { inFrame = false; }
        }

        /// <summary>Runs frames for that many seconds of real time (60 frames a second), calling afterFrame after each.</summary>
        public static void Run(float seconds, Action afterFrame = null)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame();
                afterFrame?.Invoke();
            }
        }

        private static bool Live(Behaviour b) => !b.destroyed && !b.pendingAwake && b.enabledState && b.gameObject.activeInHierarchy;

        /// <summary>Destroys every object, kept ones too, and clears time, input, tables and plug-in state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            pendingAwake.Clear();
            deferDepth = 0;
            BuildingAssets = false;
            ActiveScene = string.Empty;
            FrameCount = FixedStepCount = 0;
            GameTime = FixedTime = RealTime = fixedAccumulator = 0;
            DeltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            scenes.Clear();
            resources.Clear();
            Tags.Clear();
            Tags.UnionWith(builtinTags);
            Array.Clear(Layers, 0, Layers.Length);
            Array.Copy(builtinLayers, Layers, builtinLayers.Length);
            Physics.Clear();
            PlayerPrefs.Unload();
            AudioListener.volume = 1;
            Resetting?.Invoke();
        }
        #endregion

        #region Scenes
        internal static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            ActiveScene = name;
            BeginDefer();
            try { build(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndDefer(); }
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var operation = new AsyncOperation();
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                operation.isDone = true;
                return operation;
            }
            pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, operation));
            return operation;
        }
        #endregion

        #region Objects and messages
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) yield return go;
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (deferDepth > 0)
            {
                c.pendingAwake = true;
                pendingAwake.Add(c);
            }
            else if (c.gameObject.activeInHierarchy)
            {
                Activate(c);
            }
        }

        private static void BeginDefer() => deferDepth++;

        private static void EndDefer()
        {
            if (--deferDepth > 0) return;
            Component[] ready = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (Component c in ready) c.pendingAwake = false;
            foreach (Component c in ready)
                if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
        }

        /// <summary>The component's object became active, or the behaviour became enabled: Awake once, then OnEnable.</summary>
        internal static void Activate(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.pendingAwake) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabledState) Send(mb, "OnEnable");
        }

        /// <summary>The component's object became inactive, or the behaviour is being disabled.</summary>
        internal static void Deactivate(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.pendingAwake || !mb.awoken) return;
            if (mb.enabledState) Send(mb, "OnDisable");
            if (!mb.gameObject.activeInHierarchy) StopCoroutines(mb);
        }

        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            if (mb.destroyed) return;
            MethodInfo method = FindMessage(mb.GetType(), message, argument != null ? 1 : 0);
            if (method == null) return;
            try
            {
                method.Invoke(mb, argument != null ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int parameters)
        {
            var key = (type, message, parameters);
            MethodInfo found;
            if (messages.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == parameters);
            }
            messages[key] = found;
            return found;
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Outside Frame, as when the host calls it between frames, the object goes at once.
            // Unity always defers Destroy to the end of the current frame's update.
            if (inFrame) pendingDestroy.Add(obj);
            else DestroyNow(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            var component = obj as Component;
            // A Transform matches neither branch below, so destroying one does nothing here, where
            // Unity logs an error and keeps it.
            if (go != null)
            {
                Transform[] tree = go.transform.Tree().ToArray();
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (t.gameObject.activeInHierarchy) Deactivate(c);
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                foreach (Transform t in tree)
                {
                    foreach (Component c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (component != null && !(component is Transform))
            {
                if (component.gameObject.activeInHierarchy) Deactivate(component);
                if (component is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                Forget(component);
                component.gameObject.components.Remove(component);
            }
            else if (component == null)
            {
                obj.destroyed = true;
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) StopCoroutines(mb);
        }
        #endregion

        #region Coroutines and timers
        private enum Phase { Fixed, Update, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && co.root == routine) co.done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, owner)) co.done = true;
        }

        private static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object current = top.Current;
                // A custom yield instruction (WaitUntil, WWW...) is polled from the next frame on; any other
                // enumerator runs as a nested coroutine at once.
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                co.waitFrame = FrameCount;
                co.waitStep = FixedStepCount;
                if (current is WaitForSeconds seconds) co.waitUntil = GameTime + seconds.seconds - 1e-6;
                return;
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            object wait = co.wait;
            if (wait is WaitForFixedUpdate) return phase == Phase.Fixed && co.waitStep < FixedStepCount;
            if (wait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update || co.waitFrame >= FrameCount) return false;
            if (wait is WaitForSeconds) return GameTime >= co.waitUntil;
            if (wait is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (wait is Coroutine other) return other.done;
            if (wait is AsyncOperation operation) return operation.isDone;
            return true;
        }

        private static void RunCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (Ready(co, phase)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
            => After(time, () => Send(owner, methodName));

        /// <summary>Runs the action once that much game time has passed (in the timer step of a frame).</summary>
        internal static void After(float seconds, Action action)
            => timers.Add(new KeyValuePair<double, Action>(GameTime + seconds - 1e-6, action));

        private static void RunTimers()
        {
            foreach (var timer in timers.ToArray())
            {
                if (GameTime < timer.Key) continue;
                timers.Remove(timer);
                try { timer.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject;
            var component = original as Component;
            if (go == null && component == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            BeginDefer();
            try
            {
                GameObject source = go ?? component.gameObject;
                GameObject root = CloneTree(source, null, map);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
                foreach (var pair in map.ToArray())
                {
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component)pair.Value, map);
                }
                foreach (Transform t in root.transform.Tree())
                    foreach (Component c in t.gameObject.components.Skip(1)) Added(c);
                return (Object)map[original];
            }
            finally { EndDefer(); }
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            Type[] types = source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var copy = new GameObject(source.name, types);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.activeSelfState = source.activeSelfState;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.transform.SetParent(parent, false);
            copy.transform.CopyLocal(source.transform);
            if (source.transform is RectTransform rect) CopyAllFields(rect, copy.transform, typeof(RectTransform), map);
            foreach (Component c in source.components.Skip(1))
            {
                if (c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (IsEngineType(t)) CopyAllFields(from, to, t, map);
                else CopySerializedFields(from, to, t, map, 0);
            }
            if (from is Behaviour b) ((Behaviour)to).enabledState = b.enabledState;
        }

        private static void CopyAllFields(object from, object to, Type t, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        private static void CopySerializedFields(object from, object to, Type t, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!JsonUtility.IsSerialized(f)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
            }
        }

        private static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");

        /// <summary>
        /// References into the copied tree point into the copy; assets and other objects stay shared; arrays, lists,
        /// [Serializable] objects and the engine's own holders (events) are copied.
        /// </summary>
        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            if (depth > 10) return null;
            if (value is Delegate d)
            {
                object target;
                if (d.Target != null && map.TryGetValue(d.Target, out target)) return Delegate.CreateDelegate(d.GetType(), target, d.Method);
                return d;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (value is IDictionary dictionary && type.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary) copy[entry.Key] = CopyValue(entry.Value, map, depth + 1);
                return copy;
            }
            if (IsEngineType(type))
            {
                object copy = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType) CopyAllFields(value, copy, t, map);
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType) CopySerializedFields(value, copy, t, map, depth + 1);
                return copy;
            }
            return value;
        }
        #endregion
    }
}
