// Stand-in for the Unity engine: rendering, animation, audio, physics, GUI and asset bundles as plain no-ops that keep
// what is set on them - Camera (Camera.main made on demand), Renderer, Material, Shader, Texture, Mesh, Animation,
// AudioSource, ParticleSystem, colliders, Physics (never hits), LayerMask, GUI (drawn text kept), Font, AssetBundle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        [SerializeField] private Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        [SerializeField] private float m_Depth;
        [SerializeField] private int m_CullingMask = -1;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
        public float depth { get { return m_Depth; } set { m_Depth = value; } }
        public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect => (float)Screen.width / Screen.height;
        public Rect pixelRect => new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height);
        public float pixelWidth => pixelRect.width;
        public float pixelHeight => pixelRect.height;

        // The first active camera tagged MainCamera; a placeholder "Main Camera" is made when there is none: the GUI's
        // orthographic camera at the origin, one unit a pixel.
        public static Camera main
        {
            // Unity answers null when no enabled camera is tagged MainCamera; here a placeholder
            // camera is made instead, so this never returns null.
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.FindComponent(typeof(Camera)) as Camera;
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                var created = new GameObject("Main Camera") { tag = "MainCamera", isPlaceholder = true }.AddComponent<Camera>();
                created.orthographic = true;
                created.orthographicSize = Screen.height / 2f;
                return created;
            }
        }

        public static Camera mainCamera => main;
        public static Camera current => main;
        public static Camera[] allCameras => Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o);

        // Screen and world coordinates are the same here, but for an orthographic camera, whose orthographicSize is half
        // the height it sees around its position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // A perspective camera gives the point back unchanged here, where Unity projects it
            // into the scene using z as the distance from the camera.
            if (!m_Orthographic)
            {
                return position;
            }
            var scale = 2f * m_OrthographicSize / pixelHeight;
            return transform.position + new Vector3((position.x - pixelRect.x - pixelWidth / 2f) * scale, (position.y - pixelRect.y - pixelHeight / 2f) * scale, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            if (!m_Orthographic)
            {
                return position;
            }
            var scale = pixelHeight / (2f * m_OrthographicSize);
            var offset = position - transform.position;
            return new Vector3(pixelRect.x + pixelWidth / 2f + offset.x * scale, pixelRect.y + pixelHeight / 2f + offset.y * scale, position.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        public Vector3 ViewportToScreenPoint(Vector3 position) => new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        /// <summary>
        /// Viewport coordinates become screen pixels only, with no step into world space as Unity
        /// makes.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position) => ViewportToScreenPoint(position);
        public Vector3 WorldToViewportPoint(Vector3 position) => ScreenToViewportPoint(position);
        /// <summary>
        /// Unity casts the ray from the camera through the screen point; here the ray starts at the
        /// screen point itself and always points along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, Vector3.forward);
    }

    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible => m_Enabled && go != null && go.activeInHierarchy;
        public int sortingOrder { get; set; }
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }

        // A blank material is made on first use, so renderer.material.X = ... always works.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        public Material sharedMaterial
        {
            // Unlike Unity, the shared and instance material are one object here. Reading either
            // makes the blank material if none is set, and a change to one shows in the other.
            get { return material; }
            set { m_Material = value; }
        }

        public Material[] materials
        {
            // Only the first material is kept, and the getter always gives a one-element array,
            // where Unity keeps every slot.
            get { return new[] { material }; }
            set { m_Material = value != null && value.Length > 0 ? value[0] : null; }
        }

        public Material[] sharedMaterials
        {
            get { return materials; }
            set { materials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                name = source.name;
                foreach (var pair in source.properties)
                {
                    properties[pair.Key] = pair.Value;
                }
            }
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_offset", Vector2.zero); } set { properties["_MainTex_offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_scale", Vector2.one); } set { properties["_MainTex_scale"] = value; } }

        private T Get<T>(string key, T defaultValue) => properties.TryGetValue(key, out var value) && value is T ? (T)value : defaultValue;

        public void SetColor(string propertyName, Color color) => properties[propertyName] = color;
        public Color GetColor(string propertyName) => Get(propertyName, Color.white);
        public void SetTexture(string propertyName, Texture texture) => properties[propertyName] = texture;
        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
        public void SetFloat(string propertyName, float value) => properties[propertyName] = value;
        public float GetFloat(string propertyName) => Get(propertyName, 0f);
        public void SetTextureOffset(string propertyName, Vector2 offset) => properties[propertyName + "_offset"] = offset;
        public void SetTextureScale(string propertyName, Vector2 scale) => properties[propertyName + "_scale"] = scale;
        /// <summary>
        /// Answers true for any name, where Unity checks the shader's properties. Reading a name
        /// that was never set gives the getter's default.
        /// </summary>
        public bool HasProperty(string propertyName) => true;
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity answers null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        /// <summary>
        /// The bytes are not decoded and width and height stay as they were, though true is
        /// returned. SetPixel stores nothing, and GetPixel always gives clear.
        /// </summary>
        public bool LoadImage(byte[] data) => true;
        public void Apply() { }
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) => Color.clear;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> clipEvents = new List<AnimationEvent>();

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get { return clipEvents.ToArray(); } set { clipEvents.Clear(); clipEvents.AddRange(value); } }
        public void AddEvent(AnimationEvent evt) => clipEvents.Add(evt);
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip == null ? 0f : clip.length;
    }

    // Clips have no length here, so nothing is ever playing: a clip played ends at the next frame, when its events call
    // their functions on the object.
    public class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] private bool m_PlayAutomatically = true;

        public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; } }
        public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// Always false, even right after Play, unlike Unity.
        /// </summary>
        public bool isPlaying => false;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state))
                {
                    state = new AnimationState { name = name, clip = Array.Find(m_Animations, c => c != null && c.name == name) ?? new AnimationClip { name = name } };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play() => Ends(m_Animation);
        /// <summary>
        /// An unknown name gets a blank clip from the indexer, so this answers true where Unity
        /// answers false for a clip it does not have.
        /// </summary>
        public bool Play(string animation) => Ends(this[animation].clip);
        public bool Play(string animation, PlayMode mode) => Play(animation);
        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public void Stop() { }
        public void Stop(string name) { }
        public void Rewind() { }
        public void Sample() { }
        public bool IsPlaying(string name) => false;
        public int GetClipCount() => states.Count;
        public AnimationClip GetClip(string name) => states.ContainsKey(name) ? states[name].clip : null;
        public void AddClip(AnimationClip clip, string newName)
        {
            this[newName].clip = clip;
            m_Animations = m_Animations.Concat(new[] { clip }).ToArray();
        }
        public void RemoveClip(string clipName) => states.Remove(clipName);
        public IEnumerator GetEnumerator() => new List<AnimationState>(states.Values).GetEnumerator();

        /// <summary>
        /// Every event is queued at once, whatever its time, where Unity fires each one when
        /// playback reaches it.
        /// </summary>
        private bool Ends(AnimationClip played)
        {
            foreach (var e in played == null ? new AnimationEvent[0] : played.events)
            {
                Player.AnimationEvents.Add(() =>
                {
                    if (this != null && gameObject.activeInHierarchy)
                    {
                        gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
                    }
                });
            }
            return true;
        }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Fixed values, whatever the clip was made from.
        /// </summary>
        public float length => 0f;
        public int samples => 0;
        public int frequency => 44100;
    }

    // A looping clip plays until Stop; a one-shot ends at once (blank clips have no length).
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_audioClip;
        private bool playing;

        public AudioClip clip { get { return m_audioClip; } set { m_audioClip = value; } }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public float time { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing && loop && clip != null;
        public void Play() => playing = true;
        /// <summary>
        /// Both overloads do nothing and leave isPlaying as it was, where Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; }
        public Color startColor { get; set; } = Color.white;
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        /// <summary>
        /// Pause leaves isPlaying true, where Unity's isPlaying turns false on pause. Clear and
        /// Simulate do nothing.
        /// </summary>
        public void Pause() { }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Size = Vector3.one;
        [SerializeField] private Vector3 m_Center;

        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// The force is ignored and velocity is left unchanged, where Unity applies it in the
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force) { }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    // Nothing is ever hit.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) => Raycast(ray, out hitInfo, distance, -1);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float distance) => new RaycastHit[0];
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) => new RaycastHit[0];
    }

    // Layer names get stable numbers: Unity's built-in ones, then 8, 9... in order of first use.
    public struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            if (!names.Contains(layerName) && names.Count < 32)
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    // OnGUI runs once a frame after LateUpdate (see Player.Frame). The labels and buttons drawn in a pass are kept
    // until the next pass, so the host can show them; a button the host presses answers true when next drawn.
    public sealed class GUI
    {
        private static readonly List<string> labels = new List<string>();
        private static readonly List<string> buttons = new List<string>();
        private static string pressed;

        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public static void Label(Rect position, string text) => labels.Add(text);
        public static void Box(Rect position, string text) => labels.Add(text);
        public static void DrawTexture(Rect position, Texture image) { }
        /// <summary>
        /// Gives back the text passed in, so nothing is ever typed into it, unlike Unity, which
        /// returns the edited text.
        /// </summary>
        public static string TextField(Rect position, string text) => text;

        public static bool Button(Rect position, string text)
        {
            buttons.Add(text);
            if (pressed != text)
            {
                return false;
            }
            pressed = null;
            return true;
        }

        // Host-facing: what the last pass drew, and a press of a button it drew (false if it drew none of that text).
        public static IList<string> Labels => labels.AsReadOnly();
        public static IList<string> Buttons => buttons.AsReadOnly();

        public static bool Press(string text)
        {
            if (!buttons.Contains(text))
            {
                return false;
            }
            pressed = text;
            return true;
        }

        internal static void BeginPass()
        {
            labels.Clear();
            buttons.Clear();
        }

        internal static void Clear()
        {
            BeginPass();
            pressed = null;
        }
    }

    // Bundles hold nothing of their own: Load answers what Resources.Load would for that name and type. A bundle whose
    // bytes are text lists its assets, a line each as "Type name" (blank art, or a text under Resources): the first
    // is its main asset, and LoadAll gives them in that order.
    public sealed class AssetBundle : Object
    {
        private readonly List<Object> assets = new List<Object>();

        public Object mainAsset => assets.FirstOrDefault();
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) => new AssetBundleCreateRequest(Listed(binary));
        /// <summary>
        /// The path is ignored, and the bundle lists no assets.
        /// </summary>
        public static AssetBundle CreateFromFile(string path) => new AssetBundle();
        public bool Contains(string name) => Resources.Load(name) != null;
        public Object Load(string name) => Resources.Load(name);
        public Object Load(string name, Type type) => Resources.Load(name, type);
        public Object[] LoadAll() => assets.ToArray();
        public Object[] LoadAll(Type type) => assets.Where(type.IsInstanceOfType).ToArray();
        public void Unload(bool unloadAllLoadedObjects) { }

        private static AssetBundle Listed(byte[] binary)
        {
            var bundle = new AssetBundle();
            if (binary != null && binary.Length > 0 && !binary.Contains((byte)0))
            {
                foreach (var line in System.Text.Encoding.UTF8.GetString(binary).Split('\n').Select(l => l.Trim().Split(' ')).Where(l => l.Length == 2))
                {
                    bundle.assets.Add(Resources.Load(line[1], typeof(Object).Assembly.GetType("UnityEngine." + line[0])));
                }
            }
            return bundle;
        }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
        }

        public AssetBundle assetBundle { get; private set; }
    }
}
