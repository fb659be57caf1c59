// The host example: does what Unity does for this game and no more. It builds the scenes of the
// scene table, runs the frame loop on the engine stand-in's virtual clock, and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using FennoRo.Constant;

namespace FennoRo.Host
{
    /// <summary>
    /// Builds every scene of Scenes.Table on demand, runs frames through Player and turns typed
    /// command lines into taps, touches, drags and text input on the visible controls.
    /// </summary>
    public class GameHost
    {
        // Lines of the shipped config.orange to replace (tests point base_url at their own server).
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        public TextWriter Out { get; set; } = Console.Out;

        /// <summary>
        /// Order matters: every scene builder, array length and prefab setting is registered before
        /// the first scene loads, so that scene already finds them.
        /// </summary>
        public void Boot()
        {
            foreach (var pair in Scenes.Table)
            {
                var name = pair.Key;
                var scene = pair.Value;
                // Only registers a builder; Build runs when Player loads the scene by that name.
                Player.RegisterScene(name, () => Build(name, scene));
            }
            foreach (var array in Scenes.Arrays)
            {
                Player.ArrayLengths[array.Key] = array.Value;
            }
            Player.OwnPrefabComponents.UnionWith(Scenes.OwnPrefabComponents);
            foreach (var prefab in Scenes.Prefabs)
            {
                foreach (var type in prefab.Value)
                {
                    SceneObject(null, "@" + prefab.Key).GetComponent(type);
                }
            }
            // Keys may be "path:child", so only the prefab asset before ':' is taken, once per
            // asset; its children are reached through GetComponentsInChildren in SetFields. With
            // no root component, every PrefabFields value must start with "/" or "@".
            SetFields(null, Scenes.Prefabs.Keys.Select(key => SceneObject(null, "@" + key.Split(':')[0])).Distinct().ToList(), Scenes.PrefabFields);
            foreach (var animationEvent in Scenes.AnimationEvents)
            {
                var animation = SceneObject(null, "@" + animationEvent.Key.Item1).GetComponent<Animation>();
                var clip = new AnimationClip { name = animationEvent.Key.Item2 };
                clip.AddEvent(new AnimationEvent { functionName = animationEvent.Value });
                // An event with no clip name goes on the object's default clip, any other on a
                // clip added under that name.
                if (clip.name == null)
                {
                    animation.clip = clip;
                }
                else
                {
                    animation.AddClip(clip, clip.name);
                }
            }
            Player.LoadScene(Scenes.First);
        }

        /// <summary>
        /// The order is fixed: the UI manager and GUI camera exist first, then the scene objects,
        /// then the root components, all inactive. Nothing wakes until the settings and links are
        /// made, and the held objects wake before the roots.
        /// </summary>
        void Build(string name, Scenes.Scene scene)
        {
            Player.NewSceneObject("UIManager").AddComponent<UIManager>();
            var gui = Player.NewSceneObject("GUICamera").AddComponent<Camera>();
            gui.orthographic = true;    // EZ GUI's camera: centred on the origin, one unit a pixel
            // Half the screen height makes one world unit one pixel. With a height of 960 the size
            // is 480 and the camera sees -480..480.
            gui.orthographicSize = Screen.height / 2f;
            var held = new List<GameObject>();
            foreach (var other in scene.Objects)
            {
                var go = Player.NewSceneObject(other);
                if (other == "MainCamera")
                {
                    go.tag = "MainCamera";    // as Unity's scenes tag their main camera
                }
                if (scene.Holds.ContainsKey("/" + other))
                {
                    go.active = false;    // its components wake once the scene's settings are made, before the roots
                    held.Add(go);
                }
            }
            // The first scene gets only its own roots. Every other scene gets its Before types,
            // then the common ones, then its roots, created in that order.
            var types = name == Scenes.First ? scene.Roots : scene.Before.Concat(Scenes.Common).Concat(scene.Roots);
            var objects = new List<GameObject>();
            foreach (var type in types)
            {
                var go = Player.NewSceneObject(type.Name);
                // Kept inactive so that no Awake runs before Configure and SetFields have filled
                // the component.
                go.active = false;
                Configure(go.AddComponent(type), scene);
                objects.Add(go);
            }
            // Scene.Roots must not be empty. Its first type names the object made for it, and
            // relative paths in the scene settings start from that component.
            var root = objects.First(go => go.name == scene.Roots[0].Name).GetComponent(scene.Roots[0]);
            ConfigureRoot(root, scene);
            SetFields(root, objects, scene.Fields);
            foreach (var go in held.Concat(objects))
            {
                go.active = true;
            }
        }

        // What the scene file sets on the components before they wake.
        void Configure(Component component, Scenes.Scene scene)
        {
            var config = component as ConfigReader;
            if (config != null)
            {
                var setting = Text("Config/config.orange");
                foreach (var pair in Settings)
                {
                    setting = Regex.Replace(setting, "(?m)^" + pair.Key + ";.*$", pair.Key + ";" + pair.Value);
                }
                config.settingData = new TextAsset(setting);
                config.versionData = new TextAsset(Text("Config/version.dat"));
                config.appDriverSetting = new TextAsset(Text("Config/appdriver_setting.dat"));
                config.partytrackSetting = new TextAsset(Text("Config/partytrack_setting.dat"));
                config.mobageSetting = new TextAsset(Text("Config/mobage_setting.dat"));
            }
            var terms = component as TermDefinition;
            if (terms != null)
            {
                terms.RowData = new TextAsset(Text("Terms/TermDefinition.ja-jp"));
            }
            var sound = component as SoundManager;
            if (sound != null)
            {
                // the clips built into the scene: those the code plays without an asset bundle (blank art)
                var clips = new[] { Constants.BgmTitle, Constants.BgmTitleLoop, Constants.BgmCity };
                SetField(sound, "implantAudioClip", clips.Select(clip => new AudioClip { name = clip }).ToList());
            }
            if (component is CommonObject)
            {
                GameObject footer = null;
                if (scene.Footer)
                {
                    footer = (GameObject)Resources.Load("Common/Prefabs/Footer");
                    var menu = (UIScrollList)FieldValue(footer.GetComponent<Footer>(), "menuList");
                    // Items already on the loaded prefab's menu are kept, so the menu is built
                    // only once.
                    if (menu.sceneItems.Length == 0)
                    {
                        menu.sceneItems = Scenes.FooterMenu.Select(entry => FooterItem(menu, entry.Key, entry.Value)).ToArray();
                    }
                }
                // Set even without a footer, so such a scene's field holds null.
                SetField(component, "FooterPrefab", footer);
            }
        }

        // A button of the footer prefab's menu: it calls its method of the footer when tapped.
        static GameObject FooterItem(UIScrollList menu, string name, string method)
        {
            var item = Player.NewSceneObject(name);
            item.transform.parent = menu.transform;
            var button = item.AddComponent<UIListItem>();
            // The list's parent object must carry the Footer whose method the button calls.
            button.scriptWithMethodToInvoke = menu.transform.parent.GetComponent<Footer>();
            button.methodToInvoke = method;
            return item;
        }

        // Serialized fields (by name) of the objects' components that name other objects of the scene ("/Name/child") or
        // prefab assets ("@path:child"); the placeholder made for such a field goes. A field that the scene links (another
        // value than its placeholder) keeps its link.
        static void SetFields(Component root, IEnumerable<GameObject> objects, Dictionary<string, string> fields)
        {
            // A snapshot (ToList), as placeholders are destroyed inside the loop; inactive
            // children are included.
            foreach (var component in objects.SelectMany(go => go.GetComponentsInChildren<MonoBehaviour>(true)).ToList())
            {
                foreach (var field in fields.Where(field => HasField(component, field.Key)))
                {
                    var old = FieldValue(component, field.Key);
                    var placeholder = old as GameObject ?? (old as Component)?.gameObject;
                    // A placeholder is a child of the component's own object named after the
                    // field. Any other value is a link the scene made, and the next line leaves it
                    // alone.
                    var made = placeholder != null && placeholder.name == field.Key && placeholder.transform.parent == component.transform;
                    if (placeholder != null && !made)
                    {
                        continue;
                    }
                    var value = ValueFor(Field(component, field.Key).FieldType, SceneObject(root, field.Value));
                    // Removed only when the new value is not the placeholder itself.
                    if (made && !ReferenceEquals(old, value))
                    {
                        UnityEngine.Object.Destroy(placeholder);
                    }
                    SetField(component, field.Key, value);
                }
            }
        }

        // What a field of that type holds of an object or component of the scene: itself, its object or a component of it.
        static object ValueFor(Type type, object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // A field typed as the target gets the target, a GameObject field gets its object, and
            // any other type the component of that type, which is null if the object has none.
            return type.IsInstanceOfType(target) ? target : type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }

        // The scene's own settings, once every root object exists (paths from the first root's component):
        // held components, links, values, objects placed under others, saved-inactive and hidden objects.
        static void ConfigureRoot(Component component, Scenes.Scene scene)
        {
            // The held components come first: the links and values that follow may point at them.
            foreach (var held in scene.Holds)
            {
                var go = SceneObject(component, held.Key);
                foreach (var type in held.Value.Where(type => go.GetComponent(type) == null))
                {
                    go.AddComponent(type);
                }
            }
            foreach (var link in scene.Links)
            {
                // "a.b.field" walks a, then b, from the root component and sets field on what it
                // reaches.
                var path = link.Key.Split('.');
                var owner = Walk(component, path.Take(path.Length - 1));
                var field = owner.GetType().GetField(path.Last(), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                var placeholder = field.GetValue(owner) as UnityEngine.Object;
                object value = null;
                if (link.Value != null)
                {
                    // A value holding '/' or starting with '@' is an object of the scene or a
                    // prefab. Otherwise it is a field path like the key. A null value clears the
                    // field.
                    value = ValueFor(field.FieldType, link.Value.Contains('/') || link.Value.StartsWith("@") ? SceneObject(component, link.Value) : Walk(component, link.Value.Split('.')));
                }
                field.SetValue(owner, value);
                // the scene wires the field, so the placeholder child made for it is not in the scene
                var made = (placeholder as Component)?.gameObject ?? placeholder as GameObject;
                if (made != null && made.name == field.Name && !ReferenceEquals(value, placeholder))
                {
                    UnityEngine.Object.DestroyImmediate(made);
                }
            }
            foreach (var value in scene.Values)
            {
                var path = value.Key.Split('.');
                SetField(Walk(component, path.Take(path.Length - 1)), path.Last(), value.Value);
            }
            foreach (var placed in scene.Parents)
            {
                SceneObject(component, placed.Key).transform.parent = SceneObject(component, placed.Value).transform;
            }
            // A panel's index is its position in scene.Panels. An object named "UIPanelManager"
            // must be active at this point.
            for (var i = 0; i < scene.Panels.Length; i++)
            {
                var panel = SceneObject(component, scene.Panels[i]).GetComponent<UIPanel>();
                panel.index = i;
                GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>().AddChild(panel.gameObject);
            }
            foreach (var inactive in scene.Inactive)
            {
                SceneObject(component, inactive).active = false;
            }
            foreach (var hidden in scene.Hidden)
            {
                SceneObject(component, hidden).AddComponent<InitiallyHidden>();
            }
        }

        // EZ GUI's panel of initial state HIDDEN dismisses itself at its Start, after the other components' Start
        // (not when the code has hidden it before and shows it later).
        class InitiallyHidden : MonoBehaviour
        {
            /// <summary>
            /// The frame of Awake, so that Start can tell whether it runs while the scene starts.
            /// </summary>
            int awake;

            void Awake()
            {
                awake = Time.frameCount;
            }

            void Start()
            {
                // Awake on frame 10 and Start on 10 or 11 dismisses the panel. A Start on frame 12
                // or later, after the object was activated again, leaves it shown.
                if (Time.frameCount <= awake + 1)
                {
                    GetComponent<UIPanelBase>().Dismiss();
                }
            }
        }

        static string Text(string path)
        {
            // The path is under Resources and has no extension. A missing asset throws here.
            return Resources.Load<TextAsset>(path).text;
        }

        // An object of the scene: a path under the root component's object, "/Name/child..." from a root object,
        // or "@Resources/path:child..." in a prefab the scene refers to.
        static GameObject SceneObject(Component root, string path)
        {
            if (path.StartsWith("@"))
            {
                // "@Common/Prefabs/Footer:menu" loads the prefab and finds "menu" below it.
                // Without ':' the prefab itself is returned.
                var prefab = path.Substring(1).Split(':');
                var go = Resources.Load<GameObject>(prefab[0]);
                return prefab.Length == 1 ? go : go.transform.Find(prefab[1]).gameObject;
            }
            if (!path.StartsWith("/"))
            {
                // A relative path needs a root component.
                return root.transform.Find(path).gameObject;
            }
            // Splits at the first '/' only: "/Name/a/b" gives the root object "Name" and the path
            // "a/b". A name that no root has throws.
            var parts = path.Substring(1).Split(new[] { '/' }, 2);
            var top = Player.Roots().First(go => go.name == parts[0]);
            return parts.Length == 1 ? top : top.transform.Find(parts[1]).gameObject;
        }

        // A path of fields from the root component, or from an object of the scene when it starts with one ("/Name.Type.field").
        static object Walk(Component root, IEnumerable<string> path)
        {
            var first = path.FirstOrDefault();
            // An empty path gives the root itself. Split at '.', "/Name.Type.field" gives the
            // object Name, then its component Type (it has no field of that name), then that
            // component's field.
            return first == null ? root : path.Skip(1).Aggregate(first.Contains('/') || first.StartsWith("@") ? SceneObject(root, first) : FieldValue(root, first), FieldValue);
        }

        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        static bool HasField(object target, string name)
        {
            return Field(target, name) != null;
        }

        // A field of the target; on an object or a component without that field, the component of that type name on the object.
        static object FieldValue(object target, string name)
        {
            var field = Field(target, name);
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Only when the target has no such field does the name count as a component type name.
            return field != null || go == null ? field.GetValue(target) : go.GetComponent(ComponentType(name));
        }

        static Type ComponentType(string typeName)
        {
            // Searches every loaded assembly, first by the name as given, then in UnityEngine. The
            // first match wins, and a name found nowhere throws.
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).First(t => t != null);
        }

        static void SetField(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        // Runs one command line; false on quit. As in Unity, an exception of the game's input handlers is logged.
        public bool Execute(string line)
        {
            // The exception goes to Player.Exceptions, and true keeps the command loop running.
            try
            {
                return Run(line);
            }
            catch (Exception e)
            {
                Player.Exceptions.Add(e);
                Debug.LogException(e);
                return true;
            }
        }

        bool Run(string line)
        {
            // At most three parts: "type Name hello world" gives "type", "Name" and "hello world",
            // so the last argument keeps its spaces.
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
            {
                return true;
            }
            switch (parts[0])
            {
                case "frames":
                    // A count that is not a number throws, which Execute logs.
                    Player.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1);
                    break;
                case "show":
                    Show();
                    break;
                case "tap":
                    var name = parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "";
                    // OnGUI buttons are tried before the EZ GUI controls.
                    if (GUI.Press(name))    // a button drawn by OnGUI, named by its text
                    {
                        break;
                    }
                    // When nothing matches, Find has already printed the reason.
                    var control = Find(name);
                    if (control != null && !Tap(control))
                    {
                        Out.WriteLine("not tappable: " + Path(((Component)control).transform));
                    }
                    break;
                case "touch":
                    // touch <name|path> <x> <y>: a finger pressed and lifted at a screen point over a control (the mouse the
                    // game's input layer reads goes down and up there), then the control's tap at that point
                    var at = parts.Length > 2 ? parts[2].Split(' ') : new string[0];
                    var touched = Find(parts.Length > 1 ? parts[1] : "") as AutoSpriteControlBase;
                    if (touched != null && at.Length == 2)
                    {
                        // Invariant culture, so "1.5" parses the same whatever the machine's
                        // locale.
                        var screenPoint = new Vector3(float.Parse(at[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(at[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
                        UnityEngine.Input.SetMouse(screenPoint, true);
                        // One frame with the mouse down and one after it is lifted, so the input
                        // layer sees the press and the release on separate frames.
                        Player.Frames(1);
                        UnityEngine.Input.SetMouse(screenPoint, false);
                        Player.Frames(1);
                        touched.Tap(screenPoint);
                    }
                    break;
                case "type":
                    var field = Find(parts.Length > 1 ? parts[1] : "") as UITextField;
                    if (field != null)
                    {
                        field.Type(parts.Length > 2 ? parts[2] : "");
                    }
                    break;
                case "drag":
                    var dragged = Find(parts.Length > 1 ? parts[1] : "") as AutoSpriteControlBase;
                    var point = parts.Length > 2 ? Point(parts[2]) : null;
                    if (dragged != null && point != null)
                    {
                        Drag(dragged, point.Value);
                    }
                    break;
                case "hook":
                    // the objects the device plugins send their messages to
                    foreach (var receiver in new[] { "WebHookController", "MobageListener" })
                    {
                        var hook = GameObject.Find(receiver);
                        if (hook != null && parts.Length > 1)
                        {
                            hook.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;
                case "quit":
                    return false;
                default:
                    Out.WriteLine("commands: frames <n>, show, tap <name|path>, touch <name|path> <x> <y>, type <name> <text>, drag <name|path> <name|path|x,y>, hook <method> <arg>, quit");
                    break;
            }
            return true;
        }

        // A finger drag: the pointer presses the control, moves to the point and is lifted there; EZ GUI hands the control
        // PRESS, DRAG and RELEASE_OFF, and the mouse that the game's touch layer reads moves the same way.
        void Drag(AutoSpriteControlBase control, Vector3 target)
        {
            // the pointer in screen points, as the GUI camera sees the control and the target (the main camera may be the map's)
            var gui = GameObject.Find("GUICamera").GetComponent<Camera>();
            // Both points are screen points of the GUI camera.
            var from = gui.WorldToScreenPoint(control.transform.position);
            var to = gui.WorldToScreenPoint(target);
            if (!control.controlIsEnabled || control.IsHidden())
            {
                Out.WriteLine("not draggable: " + Path(control.transform));
                return;
            }
            try
            {
                UnityEngine.Input.SetMouse(from, true);
                Pointer(control, POINTER_INFO.INPUT_EVENT.PRESS, from, from);
                // Two frames after the press and three at the target before the release.
                Player.Frames(2);
                UnityEngine.Input.SetMouse(to, true);
                Pointer(control, POINTER_INFO.INPUT_EVENT.DRAG, from, to);
                Player.Frames(3);    // the finger rests there before it is lifted: a drag, not a flick
            }
            finally
            {
                // The mouse is lifted even when a frame throws, so the next command never starts
                // with the button held. RELEASE_OFF is sent only when no exception occurred.
                UnityEngine.Input.SetMouse(to, false);
            }
            Pointer(control, POINTER_INFO.INPUT_EVENT.RELEASE_OFF, from, to);
        }

        static void Pointer(AutoSpriteControlBase control, POINTER_INFO.INPUT_EVENT evt, Vector3 from, Vector3 at)
        {
            var ptr = POINTER_INFO.For(control, evt);
            ptr.origPos = from;
            ptr.devicePos = at;
            control.OnInput(ref ptr);
        }

        // "x,y" (world coordinates), or the position of a visible control.
        Vector3? Point(string text)
        {
            // Exactly two invariant numbers, "1.5,-20", are world coordinates. Anything else is
            // looked up as a control, and null means nothing was found.
            var xy = text.Split(',');
            float x, y;
            if (xy.Length == 2 && float.TryParse(xy[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x)
                && float.TryParse(xy[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y))
            {
                return new Vector3(x, y, 0f);
            }
            var target = Find(text) as Component;
            return target == null ? (Vector3?)null : target.transform.position;
        }

        static bool Tap(object control)
        {
            var button = control as AutoSpriteControlBase;
            // Controls yields only these two kinds, so anything that is not an
            // AutoSpriteControlBase is a list item container.
            return button != null ? button.Tap() : ((UIListItemContainer)control).Tap();
        }

        // Every visible control whose path ends with the given name or path.
        public object Find(string name)
        {
            // OrderBy is stable and false sorts first, so plain controls win over list item
            // containers and otherwise keep hierarchy order.
            var controls = Controls().OrderBy(c => c is UIListItemContainer).ToList();
            // An exact path wins, then a path ending in "/" + name: "OK" matches "Dialog/OK" but
            // not "DialogOK".
            var found = controls.FirstOrDefault(c => Path(c.transform) == name) ?? controls.FirstOrDefault(c => Path(c.transform).EndsWith("/" + name));
            if (found == null)
            {
                Out.WriteLine("no visible control " + name);
            }
            return found;
        }

        static IEnumerable<Component> Controls()
        {
            return Visible().SelectMany(go => go.GetComponents<MonoBehaviour>())
                .Where(c => (c is AutoSpriteControlBase control && !control.IsHidden()) || c is UIListItemContainer);
        }

        static IEnumerable<GameObject> Visible()
        {
            return Player.Roots().SelectMany(Subtree).Where(go => go.activeInHierarchy);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            // Depth first, parent before children, so Find and Show follow the hierarchy order.
            foreach (Transform child in go.transform)
            {
                foreach (var descendant in Subtree(child.gameObject))
                {
                    yield return descendant;
                }
            }
        }

        // The path of names from the root; a name that siblings (or roots) share gets #2, #3... after the first.
        static string Path(Transform t)
        {
            var name = t.name;
            var same = 0;
            // Three siblings named "Button" give "Button", "Button#2" and "Button#3". Top-level
            // objects count among Player.Roots().
            foreach (var sibling in t.parent != null ? t.parent.Cast<Transform>() : Player.Roots().Select(root => root.transform))
            {
                if (sibling == t) break;
                if (sibling.name == t.name) same++;
            }
            name = same == 0 ? name : name + "#" + (same + 1);
            return t.parent == null ? name : Path(t.parent) + "/" + name;
        }

        static string Plain(string text)
        {
            // Removes colour tags of six hex digits and shows line breaks as " / ":
            // "[#FF0000]Hi\nthere" prints as "Hi / there".
            return Regex.Replace(text ?? "", @"\[#[0-9A-Fa-f]{6}\]", "").Replace("\n", " / ");
        }

        // The scene name, every visible text and control (with the path to tap), the open dialog, what OnGUI drew.
        public void Show()
        {
            Out.WriteLine("scene: " + Application.loadedLevelName);
            foreach (var go in Visible())
            {
                foreach (var c in go.GetComponents<MonoBehaviour>())
                {
                    var text = c as SpriteText;
                    var parent = go.transform.parent;
                    var owner = parent == null ? null : parent.GetComponents<MonoBehaviour>().OfType<AutoSpriteControlBase>().FirstOrDefault();
                    var item = go.GetComponents<MonoBehaviour>().OfType<UIListItemContainer>().FirstOrDefault()
                        ?? (parent == null ? null : parent.GetComponents<MonoBehaviour>().OfType<UIListItemContainer>().FirstOrDefault());
                    // A text that is a control's or list item's own label is left out here, as
                    // that control's line prints it.
                    if (text != null && !text.IsHidden() && Plain(text.Text).Trim() != "" && (owner == null || owner.spriteText != text) && (item == null || item.spriteText != text))
                    {
                        Out.WriteLine("  text    " + Path(go.transform) + ": " + Plain(text.Text));
                    }
                    var control = c as AutoSpriteControlBase;
                    if (control != null && !control.IsHidden())
                    {
                        // PadRight(7) lines the paths up after the kind of entry.
                        Out.WriteLine("  " + (control is UITextField ? "field" : "button").PadRight(7) + " " + Path(go.transform) + ": " + Plain(control.Text)
                            + (control.controlIsEnabled ? "" : " (disabled)"));
                    }
                    var listItem = c as UIListItemContainer;
                    if (listItem != null && !listItem.IsHidden())
                    {
                        Out.WriteLine("  item    " + Path(go.transform) + ": " + Plain(listItem.Text));
                    }
                    if (c is CommonDialogWindow)
                    {
                        Out.WriteLine("  dialog  " + Path(go.transform));
                    }
                }
            }
            // what OnGUI drew in the last frame: labels, and buttons (tapped by their text)
            foreach (var label in GUI.Labels.Where(l => Plain(l).Trim() != ""))
            {
                Out.WriteLine("  gui     " + Plain(label));
            }
            foreach (var button in GUI.Buttons)
            {
                Out.WriteLine("  gui     [" + button + "]");
            }
        }
    }
}
