// Stand-in for the Unity engine's core: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and the player loop that Unity runs (lifecycle by reflection, coroutines, Invoke,
// deferred Destroy). Nothing is drawn. Only what this project's scripts call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        /// <summary>
        /// Only a GameObject can be cloned here, and passing a component throws an invalid cast.
        /// Unity's Instantiate also accepts a component and returns the matching component on a
        /// copy of its object.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Prefabs.Clone((GameObject)(Object)original, parent);
        }

        /// <summary>The active components of type T in the scene, in hierarchy order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.ActiveObjects().SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null && !EngineLoop.pendingDestroy.Contains(obj)) EngineLoop.pendingDestroy.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool m_Active = true;

        public GameObject(string name) : this(name, false, false) { }
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Attach(rect ? new RectTransform() : new Transform());
            if (!asset) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool active { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value != m_Active) ChangeHierarchy(() => m_Active = value);
        }

        /// <summary>Runs a change, then tells each object below whose activeInHierarchy it changed.</summary>
        internal void ChangeHierarchy(Action change)
        {
            var all = new List<GameObject>();
            Collect(all);
            var was = all.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].activeInHierarchy != was[i]) all[i].Activated(!was[i]);
            }
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (var child in transform.children.ToArray()) child.gameObject.Collect(list);
        }

        internal void Activated(bool on)
        {
            foreach (var c in components.ToArray()) c.OnActivation(on);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy) c.OnActivation(true);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        internal virtual void OnActivation(bool on) { }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_EulerAngles;

        public Transform parent { get { return m_Parent; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 eulerAngles { get { return m_EulerAngles; } set { m_EulerAngles = value; } }

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            go.ChangeHierarchy(() =>
            {
                if (m_Parent != null) m_Parent.children.Remove(this); else EngineLoop.roots.Remove(go);
                m_Parent = parent;
                if (parent != null) parent.children.Add(this); else if (!go.isAsset) EngineLoop.roots.Add(go);
            });
            // Only the world position is kept here, while Unity's worldPositionStays also keeps
            // the world rotation and scale.
            if (worldPositionStays) position = world;
        }

        public void SetAsLastSibling()
        {
            // A root object is left where it is here, whereas Unity moves it to the end of the
            // scene's list of root objects.
            if (m_Parent == null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Rect rect { get { return new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y); } }
        /// <summary>Anchors sit at the parent's centre, so the anchored position is the local one.</summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && go.activeInHierarchy) Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Alive { get { return !destroyed && m_Enabled && go.activeInHierarchy; } }

        internal override void OnActivation(bool on)
        {
            if (on)
            {
                if (!awoken)
                {
                    awoken = true;
                    Lifecycle.Call(this, "Awake");
                }
                if (m_Enabled && !destroyed && go.activeInHierarchy) Lifecycle.Call(this, "OnEnable");
            }
            else
            {
                if (m_Enabled && awoken) Lifecycle.Call(this, "OnDisable");
                EngineLoop.StopCoroutines(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield at once; it stops with its object.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }
            // Returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine that can be
            // yielded on or stopped.
            EngineLoop.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, time = Time.time + time });
        }
    }

    /// <summary>Finds lifecycle methods by name, public or not, on the most derived type first.</summary>
    static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(Component target, string method)
        {
            var key = (target.GetType(), method);
            if (!cache.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = key.Item1; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                cache[key] = info;
            }
            if (info == null) return;
            try
            {
                // The return value is dropped, so a Start or other lifecycle method written as an
                // IEnumerator only builds its enumerator and none of its body runs, whereas Unity
                // runs such a Start as a coroutine.
                info.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    /// <summary>
    /// Unity's own loop, which the player and the tests step one frame at a time: Start, Update,
    /// coroutines, Invoke, tweens, end-of-frame coroutines, then the frame's Destroy calls.
    /// </summary>
    public static class EngineLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float time;
            public bool endOfFrame;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static bool inEndOfFrame;

        static int frameCount;
        internal static string ResourcesPath { get; private set; }
        internal static string SavePath { get; private set; }

        /// <summary>Starts a fresh scene that loads from the given Resources folder and saves in the given one.</summary>
        public static void Setup(string resourcesPath, string savePath)
        {
            foreach (var go in roots.ToArray()) MarkDestroyed(go);
            roots.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            DG.Tweening.DOTween.Clear();
            Resources.Clear();
            Input.Clear();
            Time.time = 0;
            frameCount = 0;
            ResourcesPath = resourcesPath;
            SavePath = savePath;
            System.IO.Directory.CreateDirectory(savePath);
            PlayerPrefs.Reload();
        }

        static void MarkDestroyed(GameObject go)
        {
            var all = new List<GameObject>();
            go.Collect(all);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
        }

        /// <summary>Runs the game for the given seconds of game time.</summary>
        public static void Run(float seconds, float frameTime)
        {
            for (float t = 0; t < seconds - frameTime / 2; t += frameTime) Step(frameTime);
        }

        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.time += deltaTime;
            Input.BeginFrame();

            var behaviours = ActiveObjects().SelectMany(g => g.components.OfType<Behaviour>().Where(b => b.enabled)).ToList();
            foreach (var b in behaviours)
            {
                if (!b.started && b.Alive)
                {
                    b.started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            foreach (var b in behaviours)
            {
                // Only Start and Update are called each frame. LateUpdate and FixedUpdate, which
                // Unity also calls, are never looked up or run here.
                if (b.started && b.Alive) Lifecycle.Call(b, "Update");
            }

            foreach (var r in routines.ToArray())
            {
                if (!r.endOfFrame && frameCount >= r.frame && Time.time >= r.time) Advance(r);
            }
            foreach (var call in invokes.ToArray())
            {
                if (Time.time < call.time) continue;
                invokes.Remove(call);
                if (call.owner != null) Lifecycle.Call(call.owner, call.method);
            }
            DG.Tweening.DOTween.Update(deltaTime);

            inEndOfFrame = true;
            foreach (var r in routines.ToArray())
            {
                if (r.endOfFrame && frameCount >= r.frame) Advance(r);
            }
            inEndOfFrame = false;

            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        /// <summary>The scene's active objects, in hierarchy order.</summary>
        internal static List<GameObject> ActiveObjects()
        {
            var all = new List<GameObject>();
            foreach (var root in roots.ToArray()) root.Collect(all);
            return all.Where(g => g.activeInHierarchy).ToList();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Advance(r);
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            routines.RemoveAll(r => r.owner == (object)owner);
        }

        static void Advance(Routine r)
        {
            if (!routines.Contains(r)) return;
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            // Any yielded value other than WaitForSeconds and WaitForEndOfFrame, including a
            // nested IEnumerator, only waits one frame. Unity runs a yielded IEnumerator as a
            // nested coroutine and resumes after it ends.
            object wait = r.routine.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.frame = r.endOfFrame && !inEndOfFrame ? frameCount : frameCount + 1;
            r.time = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0;
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                go.Collect(all);
                foreach (var g in all)
                {
                    if (g.activeInHierarchy) g.Activated(false);
                }
                foreach (var g in all)
                {
                    foreach (var c in g.components.OfType<Behaviour>()) Ended(c);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (c.gameObject.activeInHierarchy) b.OnActivation(false);
                    Ended(b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Ended(Behaviour b)
        {
            if (b.awoken) Lifecycle.Call(b, "OnDestroy");
            StopCoroutines(b);
        }
    }
}
