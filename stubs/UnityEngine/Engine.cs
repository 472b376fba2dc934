// Stand-in for Unity's engine: the player loop (life cycle in Unity's order, coroutines, end-of-frame
// destruction), scenes built by registered builders, cloning, and serialized-field defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What stands in for Unity's player: the start and the tests drive the engine through this.</summary>
    public static class Player
    {
        /// <summary>Game time of one frame.</summary>
        public const float DeltaTime = 1f / 30f;

        /// <summary>The folder that answers http(s) requests: host/path below it.</summary>
        public static string WebFolder = "web";

        public static bool HasQuit { get; internal set; }

        /// <summary>Registers the builder that creates a scene's objects when the scene of that name loads.</summary>
        public static void AddScene(string sceneName, Action builder) { Engine.builders[sceneName] = builder; }

        /// <summary>Loads the first scene at once, as the player does at launch.</summary>
        public static void LoadFirstScene(string sceneName) { Engine.LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>Creates objects as assets (prefabs): they get no life-cycle calls; their clones do.</summary>
        public static T CreateAsset<T>(Func<T> create)
        {
            var before = Engine.CreatingAssets;
            Engine.CreatingAssets = true;
            try { return create(); }
            finally { Engine.CreatingAssets = before; }
        }

        public static void Frame() { Engine.Frame(); }

        /// <summary>Runs frames until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            var end = Time.time + seconds;
            while (Time.time < end && !HasQuit) Engine.Frame();
        }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        public static void Pause(bool pause) { Engine.Broadcast("OnApplicationPause", pause); }

        public static void Quit()
        {
            if (HasQuit) return;
            Engine.Broadcast("OnApplicationQuit", null);
            HasQuit = true;
        }
    }

    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static bool CreatingAssets;
        internal const int DontDestroyHandle = -1;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneRecord> scenes = new List<SceneRecord>();
        static readonly List<KeyValuePair<AsyncOperation, Action>> pendingLoads = new List<KeyValuePair<AsyncOperation, Action>>();
        internal static readonly IEqualityComparer<object> Same = new ReferenceComparer();
        static List<MonoBehaviour> awakeQueue;
        static int nextHandle = 1, activeHandle, buildingHandle;

        internal sealed class SceneRecord
        {
            public int handle;
            public string name;
        }

        // ---------- objects ----------

        internal static void Register(GameObject go)
        {
            if (go.isAsset) return;
            go.sceneHandle = buildingHandle != 0 ? buildingHandle : activeHandle;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToList();
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var go in Subtree(child.gameObject)) yield return go;
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                // Registered before the objects that fill its fields, so it starts and updates before them.
                if (!component.go.isAsset) behaviours.Add(mb);
                SerializedFields.FillDefaults(mb);
                if (component.go.isAsset) return;
                if (awakeQueue != null) awakeQueue.Add(mb);
                else if (component.go.activeInHierarchy) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        /// <summary>Runs the action with Awake and OnEnable held back, then sends them in creation order.</summary>
        static void WithAwakeHeld(Action action)
        {
            var outer = awakeQueue;
            var queue = awakeQueue = new List<MonoBehaviour>();
            try { action(); }
            finally { awakeQueue = outer; }
            foreach (var mb in queue)
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    if (outer != null) outer.Add(mb);
                    else Awaken(mb);
                }
        }

        internal static Dictionary<MonoBehaviour, bool> ActiveStates(GameObject root)
        {
            return Subtree(root).SelectMany(go => go.components.OfType<MonoBehaviour>())
                .ToDictionary<MonoBehaviour, MonoBehaviour, bool>(mb => mb, mb => mb.gameObject.activeInHierarchy, Same);
        }

        /// <summary>Sends Awake/OnEnable to what became active and OnDisable to what became inactive.</summary>
        internal static void ApplyActiveChanges(Dictionary<MonoBehaviour, bool> before)
        {
            foreach (var pair in before)
            {
                var mb = pair.Key;
                if (mb.destroyed || mb.gameObject.isAsset) continue;
                var now = mb.gameObject.activeInHierarchy;
                if (now == pair.Value) continue;
                if (now)
                {
                    if (awakeQueue != null && !mb.awoken) awakeQueue.Add(mb);
                    else Awaken(mb);
                }
                else
                {
                    StopCoroutines(mb);
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            var mb = behaviour as MonoBehaviour;
            if (mb == null || !mb.awoken || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Reparent(Transform child, Transform newParent)
        {
            var before = ActiveStates(child.gameObject);
            if (child.parentTransform != null) child.parentTransform.children.RemoveAll(t => ReferenceEquals(t, child));
            child.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(child);
                SetAsset(child.gameObject, newParent.gameObject.isAsset);
                child.gameObject.sceneHandle = newParent.root.gameObject.sceneHandle;
            }
            ApplyActiveChanges(before);
        }

        /// <summary>Moves a tree between the assets and the loaded objects.</summary>
        static void SetAsset(GameObject root, bool isAsset)
        {
            foreach (var go in Subtree(root))
            {
                if (go.isAsset == isAsset) continue;
                go.isAsset = isAsset;
                if (isAsset)
                {
                    objects.RemoveAll(o => ReferenceEquals(o, go));
                    behaviours.RemoveAll(mb => ReferenceEquals(mb.go, go));
                }
                else
                {
                    objects.Add(go);
                    behaviours.AddRange(go.components.OfType<MonoBehaviour>());
                }
            }
        }

        internal static void MoveToDontDestroyOnLoad(GameObject root) { root.sceneHandle = DontDestroyHandle; }

        // ---------- destruction ----------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) DestroyGameObject(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = Subtree(go).ToList();
            foreach (var each in all)
                foreach (var c in each.components.ToList()) DestroyComponent(c);
            var parent = go.transform.parentTransform;
            if (parent != null) parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
            go.transform.parentTransform = null;
            foreach (var each in all)
            {
                each.destroyed = true;
                objects.RemoveAll(o => ReferenceEquals(o, each));
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && !c.go.isAsset)
            {
                StopCoroutines(mb);
                if (mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                behaviours.RemoveAll(b => ReferenceEquals(b, mb));
            }
            c.destroyed = true;
        }

        // ---------- scenes ----------

        internal static Scene ActiveScene { get { return new Scene(activeHandle); } }

        internal static string SceneName(int handle)
        {
            if (handle == DontDestroyHandle) return "DontDestroyOnLoad";
            return scenes.FirstOrDefault(s => s.handle == handle)?.name;
        }

        internal static int SceneCount { get { return scenes.Count; } }

        internal static int SceneHandle(string name) { return scenes.LastOrDefault(s => s.name == name)?.handle ?? 0; }

        internal static bool SetActiveScene(Scene scene)
        {
            if (SceneName(scene.handle) == null) return false;
            activeHandle = scene.handle;
            return true;
        }

        internal static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            if (!builders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var operation = new AsyncOperation();
            // The queued load runs whole at the start of the next Frame, and the operation is
            // marked done right after; in Unity an asynchronous load can take several frames to
            // finish.
            pendingLoads.Add(new KeyValuePair<AsyncOperation, Action>(operation, () => LoadScene(name, mode)));
            return operation;
        }

        internal static void LoadScene(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var scene in scenes.ToList()) UnloadScene(scene.handle);
            var record = new SceneRecord { handle = nextHandle++, name = name };
            scenes.Add(record);
            if (mode == LoadSceneMode.Single || activeHandle == 0) activeHandle = record.handle;
            var outer = buildingHandle;
            buildingHandle = record.handle;
            try { WithAwakeHeld(builders[name]); }
            finally { buildingHandle = outer; }
        }

        internal static bool UnloadScene(int handle)
        {
            var record = scenes.FirstOrDefault(s => s.handle == handle);
            if (record == null) return false;
            foreach (var go in objects.Where(o => o.transform.parentTransform == null && o.sceneHandle == handle).ToList())
                DestroyGameObject(go);
            scenes.Remove(record);
            if (activeHandle == handle) activeHandle = scenes.Count > 0 ? scenes[0].handle : 0;
            return true;
        }

        // ---------- cloning ----------

        internal static Object Clone(Object original, Transform parent)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return original;
            var map = new Dictionary<Object, Object>((IEqualityComparer<Object>)Same);
            GameObject copy = null;
            var wasCreatingAssets = CreatingAssets;
            CreatingAssets = false;
            try
            {
                WithAwakeHeld(() =>
                {
                    copy = CopyTree(source, map);
                    copy.name = source.name + "(Clone)";
                    foreach (var pair in map.ToList())
                        if (pair.Key is Component from) SerializedFields.Copy(from, (Component)pair.Value, map);
                    if (parent != null) Reparent(copy.transform, parent);
                });
            }
            finally { CreatingAssets = wasCreatingAssets; }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.go = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            foreach (var clone in copy.components.OfType<MonoBehaviour>())
            {
                behaviours.Add(clone);
                awakeQueue.Add(clone);
            }
            return copy;
        }

        // ---------- messages ----------

        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        /// <summary>The methods of that name with at most one parameter, the most derived class's first.</summary>
        static MethodInfo[] Methods(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (methods.TryGetValue(key, out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && list.Count == 0; t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
            return methods[key] = list.ToArray();
        }

        static MethodInfo Pick(MethodInfo[] candidates, object value)
        {
            if (value == null) return candidates.FirstOrDefault(m => m.GetParameters().Length == 0) ?? candidates.FirstOrDefault();
            return candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        static void Call(MonoBehaviour mb, string method, object value = null)
        {
            var info = Pick(Methods(mb.GetType(), method), value);
            if (info == null) return;
            var parameters = info.GetParameters();
            var args = parameters.Length == 0 ? new object[0] : new[] { value ?? Default(parameters[0].ParameterType) };
            object result;
            try { result = info.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
        }

        static object Default(Type type) { return type.IsValueType ? Activator.CreateInstance(type) : null; }

        internal static bool SendMessage(GameObject go, string method, object value)
        {
            var receivers = go.components.OfType<MonoBehaviour>().Where(mb => Methods(mb.GetType(), method).Length > 0).ToList();
            foreach (var mb in receivers) Call(mb, method, value);
            return receivers.Count > 0;
        }

        internal static void Broadcast(string method, object value)
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy) Call(mb, method, value);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.stopped = true;
        }

        static bool Alive(Coroutine c)
        {
            return !c.stopped && !c.done && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy;
        }

        /// <summary>Moves the coroutine on until it waits for something.</summary>
        static void Step(Coroutine c)
        {
            c.waitUntil = null;
            c.atEndOfFrame = false;
            while (Alive(c))
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    break;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested && !(yielded is AsyncOperation))
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    var until = Time.time + wait.seconds;
                    c.waitUntil = () => Time.time >= until;
                }
                else if (yielded is WaitForEndOfFrame) c.atEndOfFrame = true;
                else if (yielded is Coroutine other) c.waitUntil = () => !Alive(other);
                else if (yielded is AsyncOperation operation) c.waitUntil = () => operation.isDone;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!Alive(c) || c.atEndOfFrame != endOfFrame) continue;
                if (!endOfFrame && c.waitFrame >= Time.frameCount) continue;
                if (c.waitUntil != null && !c.waitUntil()) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => !Alive(c));
        }

        // ---------- the frame ----------

        internal static void Frame()
        {
            foreach (var load in pendingLoads.ToList())
            {
                pendingLoads.Remove(load);
                load.Value();
                load.Key.done = true;
            }
            Input.NextFrame();
            foreach (var mb in behaviours.ToList())
                if (!mb.started && !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // Each frame here sends only Start and Update to behaviours; Unity's player loop also
            // calls FixedUpdate and LateUpdate, which this stub never calls.
            foreach (var mb in behaviours.ToList())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            ResumeCoroutines(false);
            ResumeCoroutines(true);
            foreach (var entry in destroyQueue.Where(e => e.Value <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            if (Application.quitRequested) Player.Quit();
            Time.frameCount++;
            // Game time advances by the fixed DeltaTime of 1/30 s every frame, however much real
            // time passed; in Unity, Time.deltaTime follows the real length of each frame.
            Time.time += Player.DeltaTime;
        }
    }

    /// <summary>What Unity's serialization gives a component: defaults for serialized fields, and copies for clones.</summary>
    internal static class SerializedFields
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static bool IsReference(Type type) { return typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject); }

        [ThreadStatic] static List<Type> filling;

        /// <summary>
        /// Stands in for the data a scene gives a component: each null Component or GameObject field gets a new
        /// child object holding that type; null strings, lists and arrays become empty.
        /// </summary>
        internal static void FillDefaults(MonoBehaviour mb)
        {
            filling = filling ?? new List<Type>();
            filling.Add(mb.GetType());
            try
            {
                foreach (var f in Fields(mb.GetType()))
                {
                    if (f.GetValue(mb) != null) continue;
                    var type = f.FieldType;
                    if (type == typeof(string)) f.SetValue(mb, string.Empty);
                    else if (type.IsArray) f.SetValue(mb, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(type));
                    else if (IsReference(type) && !type.IsAbstract && !filling.Contains(type))
                    {
                        // Unity leaves an unassigned serialized Component or GameObject field
                        // null; this stub instead fills it with a new child object named after the
                        // field, holding a new component of the field's type when the field is a
                        // component.
                        var child = Player.CreateAsset(() => new GameObject(f.Name));
                        child.transform.SetParent(mb.transform, false);
                        f.SetValue(mb, type == typeof(GameObject) ? (object)child : child.AddComponent(type));
                    }
                }
            }
            finally { filling.RemoveAt(filling.Count - 1); }
        }

        internal static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            Func<object, object> remap = value => value is Object o && o && map.TryGetValue(o, out var mapped) ? mapped : value;
            foreach (var f in Fields(from.GetType()))
            {
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                var value = f.GetValue(from);
                if (value is IList list && !(value is Array) && f.FieldType.IsGenericType)
                {
                    var copy = (IList)Activator.CreateInstance(f.FieldType);
                    foreach (var item in list) copy.Add(remap(item));
                    value = copy;
                }
                else if (value is Array array)
                {
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++) copy.SetValue(remap(array.GetValue(i)), i);
                    value = copy;
                }
                f.SetValue(to, remap(value));
            }
        }
    }
}

namespace UnityEngine
{
    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }

        public int GetHashCode(object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }
}
