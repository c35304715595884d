// Stand-in for the Unity engine's core (namespace UnityEngine): objects, game objects, components,
// behaviours and the frame loop that wakes, starts and updates them, runs their Invoke timers and
// coroutines, loads scenes and destroys objects at the end of a frame. No engine runs here; the
// host (the example and the tests) drives this one through the Engine class at the bottom.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        /// <summary>
        /// Only a GameObject can be copied here, and any other original fails the cast and throws.
        /// Unity also instantiates a component, copying its object and returning the copy's
        /// matching component.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone((GameObject)original, position, rotation);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            (component != null ? component.gameObject : (GameObject)target).kept = true;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = Engine.Live().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, kept, active = true;
        /// <summary>
        /// Any string is taken as a tag here, and FindWithTag gives null for an unknown one. Unity
        /// throws when a tag that is not defined in its tag manager is set or searched for.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.buildingAsset;
            transform = new Transform();
            Engine.Attach(this, transform);
            transform.awoken = true;
            if (!asset) Engine.world.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.ActiveChanged(this, value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T found) return found;
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components) if (c is T x) found.Add(x);
            foreach (Transform child in t.children) Collect(child, found);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
                .First(t => t != null);
            return AddComponent(type);
        }
        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            Engine.Serialize(c);
            if (!asset && Engine.deferring == 0) Engine.Wake(c);
            return c;
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
        }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
        }

        // "A/B" is a path of names down the hierarchy: an object named B under one named A.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.Live().FirstOrDefault(go => Matches(go.transform, path, path.Length - 1));
        }
        static bool Matches(Transform t, string[] path, int i)
        {
            if (t == null || t.gameObject.name != path[i]) return false;
            return i == 0 || Matches(t.parent, path, i - 1);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(go => go.tag == tag).ToArray(); }
        public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(go => go.tag == tag); }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, enableCalled, started;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled != value) { isEnabled = value; Engine.EnabledChanged(this); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Timer(this, methodName, time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timer(this, methodName, time, repeatRate));
        }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName); }
        // Runs to the first yield at once, then one step a frame (a WWW is done when it is made).
        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never looked at, so yielding a WaitForSeconds resumes on the
            // next frame here, unlike Unity. Step also keeps stepping a routine while its object
            // is inactive, where Unity stops it. Unity returns a Coroutine, but this method
            // returns nothing.
            if (routine.MoveNext()) Engine.routines.Add(new Engine.Routine { owner = this, body = routine });
        }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 world = position; SetParent(value); position = world; }
        }
        internal void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }
        public Vector3 position
        {
            // Rotation plays no part here: a parent's rotation does not turn its children's
            // positions, as it does in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale, d = point - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: it registers the scenes and prefabs (engine files, which the
    /// host builds in code), loads the first scene, advances frames with a frame time of its
    /// choosing (simulated time), and sets the pointer, buttons, keys, platform and contacts.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool buildingAsset;
        internal static int deferring;
        internal static double time;
        internal static float deltaTime;
        internal static string loadedScene = "", pendingScene;

        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "engine-standin");
        /// <summary>Where Debug.Log and print write; errors always go to standard error.</summary>
        public static TextWriter Log = TextWriter.Null;

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }
        /// <summary>The prefab is built as an asset: never found, never updated, never awake.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            bool outer = buildingAsset;
            buildingAsset = true;
            try { prefabs[path] = build(); }
            finally { buildingAsset = outer; }
        }
        internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }
        internal static string SceneName(int index) { return sceneOrder[index]; }

        /// <summary>Loads a scene now, as the engine does with the first one: every object not kept by
        /// DontDestroyOnLoad is destroyed, the registered scene is built, then its objects awake.</summary>
        public static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject go in world.ToList()) if (go && go.transform.parent == null && !go.kept) DestroyNow(go);
            loadedScene = scene;
            Action build;
            if (!scenes.TryGetValue(scene, out build)) return;
            int first = world.Count;
            deferring++;
            try { build(); }
            finally { deferring--; }
            Activate(world.Skip(first).ToList());
        }

        public static void Pointer(Vector2 screenPosition) { Input.mousePosition = screenPosition; }
        public static void Press() { Input.held = true; }
        public static void Release() { Input.held = false; Input.up = true; }
        public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }

        /// <summary>A contact between two objects, delivered to both sides with the other's collider;
        /// the normal is a's. A trigger on either side makes it OnTriggerEnter2D.</summary>
        public static void Contact(GameObject a, GameObject b, Vector2 normal, bool stay = false)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (Physics2D.Ignored(ca, cb)) return;
            if (ca.isTrigger || cb.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", cb, true, false);
                Send(b, "OnTriggerEnter2D", ca, true, false);
                return;
            }
            string message = stay ? "OnCollisionStay2D" : "OnCollisionEnter2D";
            Send(a, message, new Collision2D(cb, normal), true, false);
            Send(b, message, new Collision2D(ca, -normal), true, false);
        }

        public static void Run(float seconds, float frameTime = 0.02f)
        {
            for (int i = (int)Math.Ceiling(seconds / frameTime - 1e-4); i > 0; i--) Step(frameTime);
        }

        /// <summary>One frame: Start for behaviours not yet started, Update, due Invokes and coroutines,
        /// body movement, then the end of the frame (destroys, then a scene load).</summary>
        public static void Step(float frameTime = 0.02f)
        {
            deltaTime = frameTime;
            time += frameTime;
            foreach (Action action in nextFrame.ToList()) { nextFrame.Remove(action); action(); }
            foreach (Behaviour b in Behaviours().Where(b => !b.started))
                if (Running(b)) { b.started = true; Call(b, "Start", null, false); }
            foreach (Behaviour b in Behaviours().Where(b => b.started)) if (Running(b)) Call(b, "Update", null, false);
            foreach (Timer timer in invokes.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).ToList())
            {
                if (!timer.owner) { invokes.Remove(timer); continue; }
                if (timer.repeat < 0) invokes.Remove(timer); else timer.due += timer.repeat;
                Call(timer.owner, timer.method, null, false);
            }
            invokes.RemoveAll(t => !t.owner);
            foreach (Routine r in routines.ToList())
                if (!r.owner || !r.body.MoveNext()) routines.Remove(r);
            foreach (Rigidbody2D body in Live().Select(go => go.GetComponent<Rigidbody2D>()).Where(body => body != null).ToList())
                body.transform.position += (Vector3)(body.velocity * frameTime);
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingScene != null) { string scene = pendingScene; pendingScene = null; Load(scene); }
            Input.up = false;
            Input.keysDown.Clear();
            PlayerPrefs.Save();
        }

        internal static void Answer(string objectName, string method, string value)
        {
            nextFrame.Add(() => { GameObject target = GameObject.Find(objectName); if (target) target.SendMessage(method, value); });
        }

        internal static IEnumerable<GameObject> Live() { return world.Where(go => go && go.activeInHierarchy).ToList(); }
        static List<Behaviour> Behaviours()
        {
            return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.isEnabled).ToList<Behaviour>();
        }

        static bool Running(Behaviour b) { return b && b.isEnabled && b.gameObject.activeInHierarchy; }

        internal static void Attach(GameObject go, Component c) { c.gameObject = go; go.components.Add(c); }

        // As the engine's serializer does, public string, array and list fields of a new component
        // hold empty values, not null.
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || c.gameObject.asset || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake", null, false); }
            Behaviour b = c as Behaviour;
            if (b != null && b.isEnabled && !b.enableCalled && !b.destroyed) { b.enableCalled = true; Call(b, "OnEnable", null, false); }
        }
        static void Activate(List<GameObject> objects)
        {
            foreach (GameObject go in objects) foreach (Component c in go.components.ToList()) Wake(c);
        }
        static List<GameObject> Tree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children.ToList()) all.AddRange(Tree(child.gameObject));
            return all;
        }
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.asset || deferring > 0) return;
            if (active) { Activate(Tree(go)); return; }
            foreach (Behaviour b in Tree(go).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enableCalled).ToList())
            {
                b.enableCalled = false;
                Call(b, "OnDisable", null, false);
            }
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || deferring > 0 || !b.gameObject.activeInHierarchy) return;
            if (b.isEnabled) Wake(b);
            else if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null, false); }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component component = o as Component;
            if (go != null)
            {
                List<GameObject> tree = Tree(go);
                foreach (Component c in tree.SelectMany(g => g.components).Where(c => c.awoken).ToList()) Call(c, "OnDestroy", null, false);
                go.transform.SetParent(null);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    world.Remove(g);
                }
            }
            else if (component != null)
            {
                // A Transform is removed like any other component here and taken out of its
                // object's list. Unity refuses to destroy a Transform and logs an error instead.
                if (component.awoken) Call(component, "OnDestroy", null, false);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else o.destroyed = true;
        }

        // Instantiate: a deep copy of the tree; public fields are copied, and references into the
        // copied tree point at the copy. The copy awakes once it is whole.
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            deferring++;
            try
            {
                copy = CopyTree(original.transform, null, map).gameObject;
                copy.name = original.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { deferring--; }
            if (deferring == 0) Activate(Tree(copy));
            return copy;
        }
        static Transform CopyTree(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject from = source.gameObject;
            GameObject go = new GameObject(from.name) { tag = from.tag, layer = from.layer, active = from.active };
            map[from] = go;
            map[source] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = source.localPosition;
            go.transform.localScale = source.localScale;
            go.transform.rotation = source.rotation;
            foreach (Component c in from.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, made);
                map[c] = made;
            }
            foreach (Transform child in source.children) CopyTree(child, go.transform, map);
            return go.transform;
        }
        /// <summary>
        /// Only public fields are copied, and a List or any other reference outside the tree is
        /// shared with the original. Unity also copies private fields marked SerializeField and
        /// gives a copied list its own elements.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).isEnabled = ((Behaviour)from).isEnabled;
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                object value = f.GetValue(from);
                Array array = value as Array;
                Object target;
                if (value is Object && map.TryGetValue((Object)value, out target)) value = target;
                else if (array != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    Array copied = (Array)array.Clone();
                    for (int i = 0; i < copied.Length; i++)
                        if (copied.GetValue(i) is Object && map.TryGetValue((Object)copied.GetValue(i), out target)) copied.SetValue(target, i);
                    value = copied;
                }
                f.SetValue(to, value);
            }
        }

        // SendMessage: every behaviour of the object that has the method, private ones too; a method
        // without parameters is called when a value is sent.
        internal static void Send(GameObject go, string method, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, method, value, hasValue);
            if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // Exceptions thrown by the game's code reach the caller, unwrapped.
        internal static bool Call(Component target, string method, object value, bool hasValue)
        {
            Type type = target.GetType();
            MethodInfo[] found;
            if (!methods.TryGetValue((type, method), out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1));
                methods[(type, method)] = found = list.ToArray();
            }
            if (found.Length == 0) return false;
            MethodInfo chosen = found.FirstOrDefault(m => m.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
            object[] args = null;
            if (chosen.GetParameters().Length == 1)
            {
                Type p = chosen.GetParameters()[0].ParameterType;
                object arg = value;
                if (arg == null) arg = p.IsValueType ? Activator.CreateInstance(p) : null;
                else if (!p.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, p);
                args = new[] { arg };
            }
            try { chosen.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        internal class Timer
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float repeat;
            public double due;
            public Timer(MonoBehaviour owner, string method, float delay, float repeat)
            {
                this.owner = owner; this.method = method; this.repeat = repeat; due = time + delay;
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
        }
    }
}
