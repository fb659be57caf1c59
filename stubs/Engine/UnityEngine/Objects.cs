// Stand-in for the Unity engine: the object model - Object (with Unity's "fake null" after Destroy), GameObject,
// Component, Behaviour and MonoBehaviour. Life-cycle calls, coroutines and destruction are run by Player;
// placeholders, cloning and messages by Wiring.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private int instanceId = ++lastId;
        private string objectName;
        internal bool isDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() => instanceId;

        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.instanceId = ++lastId;
            copy.name = name + "(Clone)";
            return copy;
        }

        public override string ToString() => (name ?? "") + " (" + GetType().FullName + ")";

        public override int GetHashCode() => instanceId;

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsNull(this);
            }
            var o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.isDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public static Object Instantiate(Object original) => Wiring.Instantiate(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Wiring.Instantiate(original, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Wiring.Instantiate(original, null, null);

        public static void Destroy(Object obj) => Player.ScheduleDestroy(obj, 0f);

        public static void Destroy(Object obj, float t) => Player.ScheduleDestroy(obj, t);

        /// <summary>
        /// Unlike Unity, this destroys a loaded prefab asset too. Unity refuses to destroy an asset
        /// unless allowDestroyingAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);

        /// <summary>
        /// allowDestroyingAssets is ignored, so assets are destroyed whatever it says.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Player.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.keepOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        // Active objects and their components, in creation order.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Player.LiveObjects())
            {
                if (go.activeInHierarchy)
                {
                    // When the type matches GameObject itself, only the GameObject is added and
                    // its components are skipped. A query for Object therefore yields no
                    // components here, whereas Unity's result holds both the GameObjects and their
                    // components.
                    found.AddRange(type.IsInstanceOfType(go) ? new Object[] { go } : go.components.FindAll(c => type.IsInstanceOfType(c)).ToArray());
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool lastActive;       // activeInHierarchy as last announced to the components (OnEnable/OnDisable)
        internal bool isPlaceholder;    // made by the stand-in: supplies missing components and children on request
        internal bool isAsset;          // a loaded prefab: kept out of the scene, never awake
        internal bool keepOnLoad;
        private readonly Transform tr;

        public GameObject() : this("New Game Object", true)
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool announced)
        {
            this.name = name;
            lastActive = announced;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Player.Register(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag. Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }
        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !activeSelfFlag)
                {
                    return false;
                }
                return tr.parentTransform == null ? !isAsset : tr.parentTransform.go.activeInHierarchy;
            }
        }

        // Unity 4: reading 'active' tells whether the object is active in the hierarchy.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            Player.RefreshActive(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (var g in Subtree())
            {
                g.activeSelfFlag = state;
            }
            Player.RefreshActive(this);
        }

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
            {
                list.InsertRange(i + 1, list[i].tr.children.ConvertAll(t => t.go));
            }
            return list;
        }

        // Active in its own chain of parents, ignoring whether it belongs to a prefab asset.
        internal bool ActiveChain()
        {
            for (var t = tr; t != null; t = t.parentTransform)
            {
                if (!t.go.activeSelfFlag)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public Component AddComponent(Type componentType) => Wiring.AddComponent(this, componentType, 0, null);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(string className) => AddComponent(Wiring.FindComponentType(className));

        internal Component FindComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.isDestroyed);

        // A placeholder adds a missing (concrete) component on request.
        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            return c == null && isPlaceholder && Wiring.CanSupply(type) ? Wiring.AddComponent(this, type, 0, null) : c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        // By class name (the component's own class or one of its base classes).
        public Component GetComponent(string type) => components.Find(c => Wiring.IsNamed(c.GetType(), type));

        public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c)).ToArray();

        public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

        // Unity 4: only components on active objects are found; a placeholder adds one on itself when its subtree holds none,
        // inactive ones included.
        public Component GetComponentInChildren(Type type)
        {
            var found = Wiring.ComponentsInChildren(this, type, false);
            if (found.Count > 0)
            {
                return found[0];
            }
            return isPlaceholder && Wiring.CanSupply(type) && !Player.OwnPrefabComponents.Contains(type) && Wiring.ComponentsInChildren(this, type, true).Count == 0
                ? Wiring.AddComponent(this, type, 0, null) : null;
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Wiring.ComponentsInChildren(this, type, includeInactive).ToArray();

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => Wiring.ComponentsInChildren(this, typeof(T), includeInactive).ConvertAll(c => (T)(object)c).ToArray();

        /// <summary>
        /// Inactive parents are searched too, so this can return a component on an inactive object.
        /// Unity returns components only from active GameObjects here.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = tr; t != null; t = t.parentTransform)
            {
                var c = t.go.FindComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public void SendMessage(string methodName) => Wiring.SendMessage(this, methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => Wiring.SendMessage(this, methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => Wiring.SendMessage(this, methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => Wiring.SendMessage(this, methodName, value, options);

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);

        // To this object and its active children.
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var g in Subtree())
            {
                if (g == this || g.activeInHierarchy)
                {
                    Wiring.SendMessage(g, methodName, parameter, g == this ? options : SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public static GameObject Find(string name) => Wiring.FindActive(name);

        public static GameObject FindWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            // When no active object carries the MainCamera tag, the stub falls back to the object
            // of Camera.main, where Unity returns null.
            if (all.Length == 0 && tag == "MainCamera")
            {
                return Camera.main.gameObject;
            }
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (var go in Player.LiveObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go == null ? null : go.transform;

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set
            {
                if (go != null)
                {
                    go.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag) => go.tag == tag;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type type) => go.GetComponentInParent(type);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object parameter) => go.BroadcastMessage(methodName, parameter);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => go.BroadcastMessage(methodName, parameter, options);
        public Renderer renderer => go.renderer;
        public Animation animation => go.animation;
        public Camera camera => go.camera;
        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public AudioSource audio => go.audio;
        public ParticleSystem particleSystem => go.particleSystem;
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Player.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
    }

    // May also be made with 'new' (no gameObject then); its coroutines still run.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine_Auto(IEnumerator routine) => Player.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Wiring.CallForRoutine(this, methodName, value);
            return routine == null ? null : Player.StartCoroutine(this, routine, methodName);
        }

        // Unity's rule: only the coroutines started with this method name (StartCoroutine(string)) stop.
        public void StopCoroutine(string methodName) => Player.StopCoroutines(this, c => c.methodName == methodName);

        public void StopCoroutine(IEnumerator routine) => Player.StopCoroutines(this, c => ReferenceEquals(c.routine, routine));

        public void StopCoroutine(Coroutine routine) => Player.StopCoroutines(this, c => ReferenceEquals(c, routine));

        public void StopAllCoroutines() => Player.StopCoroutines(this, c => true);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only runs the constructor (non-public ones allowed). Unity's CreateInstance also
        /// calls Awake and OnEnable on the new instance, and this stub does not.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }
}
