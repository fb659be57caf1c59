// Stand-in for the Unity engine: the player loop on a virtual clock (Player, the host-facing driver, is not
// Unity API), Time, coroutines and their yield instructions, deferred destruction and level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // How the host and the tests drive the engine: register scenes, load one, run frames.
    // Each frame: Start (for new behaviours), FixedUpdate, Update, wait for the WWW requests made before this frame,
    // coroutines, the animation events, LateUpdate, OnGUI, WaitForEndOfFrame coroutines, deferred Destroy, then a level load asked during the frame.
    public static class Player
    {
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly List<WWW> requests = new List<WWW>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<string> sceneOrder = new List<string>();
        private static string pendingLevel;
        // The functions that animation events call at the end of the clips played (Animation.Play), at the next frame.
        internal static readonly List<Action> AnimationEvents = new List<Action>();
        private static bool inFrame;
        private static bool inEndOfFrame;
        private static string resourcesRoot;
        private static string dataFolder;
        private static string prefsPath;

        internal static string levelName = "";

        // Exceptions thrown by game code that the loop called (logged as Unity would, and kept here for tests).
        public static List<Exception> Exceptions { get; } = new List<Exception>();

        public static bool QuitRequested { get; internal set; }

        // Serialized arrays and lists that the scene and prefab files fill, wherever their component is made:
        // (component type, field) -> length; each item is a placeholder child named after the field, 1-based.
        public static Dictionary<(Type, string), int> ArrayLengths { get; } = new Dictionary<(Type, string), int>();

        // Components that come only with their own prefab, made under another object later: a placeholder doesn't supply
        // them to GetComponentInChildren (code that waits for them to appear would find one made up at once).
        public static HashSet<Type> OwnPrefabComponents { get; } = new HashSet<Type>();

        public static string LoadedLevelName => levelName;

        // Folder that holds the Resources files (default: the first folder above the program with src/Assets/Resources).
        public static string ResourcesRoot
        {
            get
            {
                if (resourcesRoot == null)
                {
                    for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    {
                        var candidate = Path.Combine(dir.FullName, "src", "Assets", "Resources");
                        if (Directory.Exists(candidate))
                        {
                            resourcesRoot = candidate;
                            break;
                        }
                    }
                }
                return resourcesRoot;
            }
            set
            {
                resourcesRoot = value;
                Resources.ClearCache();
            }
        }

        // Folder for temporaryCachePath, persistentDataPath and the default PlayerPrefs file.
        public static string DataFolder
        {
            get { return dataFolder ?? (dataFolder = Path.Combine(Path.GetTempPath(), "FennoRo-player")); }
            set { dataFolder = value; }
        }

        public static string PlayerPrefsPath
        {
            get { return prefsPath ?? Path.Combine(DataFolder, "PlayerPrefs.txt"); }
            set
            {
                prefsPath = value;
                PlayerPrefs.Unload();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
            {
                sceneOrder.Add(name);
            }
            scenes[name] = build;
        }

        public static bool HasScene(string name) => name != null && scenes.ContainsKey(name);

        // A root object of a scene under construction, standing for what the scene file holds: like a
        // placeholder it supplies the children and components the code asks of it.
        public static GameObject NewSceneObject(string name) => Wiring.NewPlaceholder(name, null);

        // Loads a registered scene now (outside a frame): what Application.LoadLevel does at the end of a frame.
        public static void LoadScene(string name)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                Debug.LogError("scene " + name + " is not in the build");
                return;
            }
            foreach (var go in objects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parentTransform == null && !go.keepOnLoad && !go.isAsset)
                {
                    DestroyNow(go);
                }
            }
            levelName = name;
            Time.levelLoadTime = Time.now;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (inFrame)
            {
                throw new InvalidOperationException("Player.Frame() called from inside a frame");
            }
            inFrame = true;
            try
            {
                Time.Advance();
                RunStarts();
                // FixedUpdate runs exactly once per frame, whatever Time.fixedDeltaTime is set to.
                // Unity runs it zero or more times per frame to keep pace with fixedDeltaTime, and
                // inside it Unity's Time.deltaTime reads fixedDeltaTime.
                CallAll("FixedUpdate");
                CallAll("Update");
                DeliverRequests();
                StepCoroutines(false);
                RunAnimationEvents();
                CallAll("LateUpdate");
                GUI.BeginPass();
                // OnGUI is called once per frame. Unity calls it at least twice per frame (a
                // layout event and a repaint event), plus once more for each input event.
                CallAll("OnGUI");
                inEndOfFrame = true;
                StepCoroutines(true);
                ProcessDestroys();
                objects.RemoveAll(g => g.isDestroyed);
                behaviours.RemoveAll(b => b.isDestroyed);
                coroutines.RemoveAll(c => c.finished);
            }
            finally
            {
                inFrame = false;
                inEndOfFrame = false;
            }
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
        }

        private static void RunAnimationEvents()
        {
            var events = AnimationEvents.ToArray();
            AnimationEvents.Clear();
            foreach (var call in events)
            {
                call();
            }
        }

        // Calls a method by name (with an optional argument) on every live MonoBehaviour of the scene,
        // e.g. Broadcast("OnApplicationPause", true) or Broadcast("OnApplicationQuit").
        public static void Broadcast(string methodName, object argument = null)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.isDestroyed && mb.go != null && mb.go.activeInHierarchy)
                {
                    var m = Wiring.FindMethod(mb.GetType(), methodName, true);
                    if (m != null)
                    {
                        Call(m, mb, m.GetParameters().Length == 0 ? null : new[] { argument });
                    }
                }
            }
        }

        // Clears everything for a test: all objects are destroyed (OnDisable/OnDestroy run), coroutines, pending
        // destroys and level loads, WWW requests, Resources cache, log callbacks and exceptions are dropped, the clock,
        // the frame count and the random seed start again, and PlayerPrefs reload from their file at next use.
        // The scene registry and the settings (ResourcesRoot, DataFolder, PlayerPrefsPath) are kept.
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parentTransform == null)
                {
                    DestroyNow(go);
                }
            }
            foreach (var www in requests.ToArray())
            {
                www.Dispose();
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            requests.Clear();
            AnimationEvents.Clear();
            pendingLevel = null;
            levelName = "";
            Exceptions.Clear();
            QuitRequested = false;
            inFrame = false;
            inEndOfFrame = false;
            Time.Restart();
            Random.seed = 0;
            Resources.ClearCache();
            PlayerPrefs.Unload();
            Application.ClearLogCallbacks();
            GUI.Clear();
            Input.mousePosition = Vector3.zero;
            Input.mouseHeld = false;
            Input.mouseChangedFrame = -1;
        }

        // The scene's root objects (not prefab assets), in creation order.
        public static GameObject[] Roots() => objects.FindAll(g => !g.isDestroyed && !g.isAsset && g.transform.parentTransform == null).ToArray();

        // ---- engine side ----

        internal static void Register(GameObject go) => objects.Add(go);

        internal static List<GameObject> LiveObjects() => objects.FindAll(g => !g.isDestroyed);

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return null;
            }
        }

        private static void CallMessage(MonoBehaviour mb, string name)
        {
            var m = Wiring.FindMethod(mb.GetType(), name, false);
            if (m != null)
            {
                // Any message found here that returns an IEnumerator becomes a coroutine, Awake
                // included. Unity logs an error for an Awake written as a coroutine instead of
                // running it.
                var routine = Call(m, mb, null) as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(mb, routine, null);
                }
            }
        }

        internal static void RequestLevel(string name)
        {
            if (!HasScene(name))
            {
                Debug.LogError("scene " + name + " is not in the build");
                return;
            }
            pendingLevel = name;
        }

        internal static bool LevelPending => pendingLevel != null;
        internal static int LevelIndex(string name) => sceneOrder.IndexOf(name);
        internal static string LevelName(int index) => index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null;
        internal static int LevelCount => sceneOrder.Count;

        internal static void AddBehaviour(MonoBehaviour mb, bool wake)
        {
            behaviours.Add(mb);
            if (wake)
            {
                Wake(mb);
            }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.enabled && !mb.enableSent && !mb.isDestroyed && mb.go.lastActive)
            {
                mb.enableSent = true;
                CallMessage(mb, "OnEnable");
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                CallMessage(mb, "OnDisable");
            }
        }

        // Announces activation changes in the subtree: Awake/OnEnable when it became active, OnDisable when it
        // became inactive (which also stops its coroutines).
        internal static void RefreshActive(GameObject root)
        {
            if (root == null || root.isDestroyed)
            {
                return;
            }
            foreach (var go in root.Subtree())
            {
                bool now = go.activeInHierarchy;
                if (go.isDestroyed || now == go.lastActive)
                {
                    continue;
                }
                go.lastActive = now;
                foreach (var c in go.components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.isDestroyed || go.lastActive != now)
                    {
                        continue;
                    }
                    if (now)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        Disable(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || mb.go == null || !mb.awoken || !mb.go.lastActive)
            {
                return;
            }
            if (mb.enabled)
            {
                Wake(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        private static bool Runs(MonoBehaviour mb) => !mb.isDestroyed && mb.go != null && mb.awoken && mb.enabled && mb.go.activeInHierarchy;

        private static void RunStarts()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var mb = behaviours[i];
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    CallMessage(mb, "Start");
                }
            }
        }

        private static void CallAll(string name)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started && Runs(mb))
                {
                    var m = Wiring.FindMethod(mb.GetType(), name, false);
                    if (m != null)
                    {
                        Call(m, mb, null);
                    }
                }
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (!Object.IsNull(obj))
            {
                pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
            }
        }

        private static void ProcessDestroys()
        {
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                if (pendingDestroy[i].Value <= Time.now + 1e-6)
                {
                    var obj = pendingDestroy[i].Key;
                    pendingDestroy.RemoveAt(i--);
                    DestroyNow(obj);
                }
            }
        }

        // OnDisable for the enabled behaviours, then OnDestroy for the awoken ones; then the objects count as null.
        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var component = obj as Component;
            // Destroying a Transform is silently ignored here. Unity logs an error saying that
            // destroying the transform component is not allowed.
            if (Object.IsNull(obj) || component is Transform)
            {
                return;
            }
            var all = go != null ? go.Subtree() : new List<GameObject>();
            var dying = go != null ? all.SelectMany(g => g.components).ToList() : new List<Component>();
            if (component != null)
            {
                dying.Add(component);
            }
            all.ForEach(g => g.lastActive = false);
            foreach (var mb in dying.OfType<MonoBehaviour>().ToList())
            {
                Disable(mb);
                StopCoroutines(mb, co => true);
            }
            foreach (var mb in dying.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && !mb.isDestroyed)
                {
                    CallMessage(mb, "OnDestroy");
                }
            }
            dying.ForEach(c => c.isDestroyed = true);
            all.ForEach(g => g.isDestroyed = true);
            obj.isDestroyed = true;
            // compared by reference: the object already counts as null (destroyed)
            if (!ReferenceEquals(component, null) && !ReferenceEquals(component.go, null))
            {
                component.go.components.Remove(component);
            }
            if (!ReferenceEquals(go, null) && go.transform.parentTransform != null)
            {
                go.transform.parentTransform.children.Remove(go.transform);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.isDestroyed || (owner.go != null && !owner.go.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in coroutines)
            {
                if (ReferenceEquals(c.owner, owner) && !c.finished && match(c))
                {
                    c.finished = true;
                }
            }
        }

        private static void Step(Coroutine c)
        {
            if (c.owner.isDestroyed || (c.owner.go != null && !c.owner.go.activeInHierarchy))
            {
                c.finished = true;
                return;
            }
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (c.finished)
            {
                return;
            }
            if (!more)
            {
                c.finished = true;
                foreach (var waiter in c.waiters.ToArray())
                {
                    if (!waiter.finished && waiter.kind == Coroutine.Wait.Nested && ReferenceEquals(waiter.target, c))
                    {
                        Step(waiter);
                    }
                }
                return;
            }
            SetWait(c, c.routine.Current);
        }

        private static void SetWait(Coroutine c, object current)
        {
            c.target = current;
            c.frame = Time.frameCount + 1;
            c.kind = Coroutine.Wait.Frame;
            if (current is WaitForSeconds)
            {
                c.kind = Coroutine.Wait.Seconds;
                c.time = Time.now + ((WaitForSeconds)current).seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                c.kind = Coroutine.Wait.EndOfFrame;
                c.frame = inFrame && !inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            }
            else if (current is Coroutine coroutine && !coroutine.finished)
            {
                c.kind = Coroutine.Wait.Nested;
                coroutine.waiters.Add(c);
            }
            else if (current is WWW || current is AsyncOperation)
            {
                c.kind = Coroutine.Wait.Done;
            }
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (endOfFrame || c.kind == Coroutine.Wait.EndOfFrame)
            {
                return endOfFrame && c.kind == Coroutine.Wait.EndOfFrame && Time.frameCount >= c.frame;
            }
            if (Time.frameCount < c.frame)
            {
                return false;
            }
            switch (c.kind)
            {
                case Coroutine.Wait.Seconds:
                    return Time.now >= c.time - 1e-6;
                case Coroutine.Wait.Nested:
                    return false;
                case Coroutine.Wait.Done:
                    var www = c.target as WWW;
                    return www != null ? www.isDone : ((AsyncOperation)c.target).isDone;
                default:
                    return true;
            }
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!c.finished && Ready(c, endOfFrame))
                {
                    Step(c);
                }
            }
        }

        // ---- WWW ----

        internal static void AddRequest(WWW www) => requests.Add(www);

        internal static void RemoveRequest(WWW www) => requests.Remove(www);

        // Every request made before this frame is finished now (waiting in real time), so runs are deterministic.
        private static void DeliverRequests()
        {
            foreach (var www in requests.ToArray())
            {
                if (www.createdFrame < Time.frameCount)
                {
                    www.Finish(TimeSpan.FromSeconds(15));
                    requests.Remove(www);
                }
            }
        }
    }

    public static class Time
    {
        internal static double now;
        internal static double levelLoadTime;
        private static double realNow;
        private static int frames;
        private static float scale = 1f;

        internal static void Advance()
        {
            frames++;
            // Every frame advances the clock by exactly FrameTime times timeScale. Unity measures
            // the real length of each frame and caps it with maximumDeltaTime.
            now += Player.FrameTime * scale;
            realNow += Player.FrameTime;
        }

        internal static void Restart()
        {
            now = 0;
            realNow = 0;
            levelLoadTime = 0;
            frames = 0;
            scale = 1f;
        }

        public static float time => (float)now;
        /// <summary>
        /// This is the same value in every callback. Unity returns fixedDeltaTime while FixedUpdate
        /// runs.
        /// </summary>
        public static float deltaTime => Player.FrameTime * scale;
        public static float smoothDeltaTime => deltaTime;
        public static float unscaledDeltaTime => Player.FrameTime;
        public static float fixedDeltaTime { get; set; } = Player.FrameTime;
        public static float timeSinceLevelLoad => (float)(now - levelLoadTime);
        /// <summary>
        /// This advances by FrameTime per frame regardless of the wall clock. Unity's value is real
        /// elapsed time and keeps growing even when no frames run.
        /// </summary>
        public static float realtimeSinceStartup => (float)realNow;
        public static int frameCount => frames;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, EndOfFrame, Nested, Done }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool finished;
        internal Wait kind;
        internal int frame;
        internal double time;
        internal object target;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }
    }

    // Always done: a coroutine that yields one resumes on the next frame.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1f;
        public int priority { get; set; }
        /// <summary>
        /// This flag is stored but ignored, so the operation still reports done with progress 1. In
        /// Unity, setting it to false holds progress at 0.9 and keeps isDone false until it is set
        /// back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
