// The host example: does what Unity does for this game and no more. It builds the scenes of the
// scene table, runs the frame loop on the engine stand-in's virtual clock, and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace FennoRo.Host
{
    public class GameHost
    {
        // Lines of the shipped config.orange to replace (tests point base_url at their own server).
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        public TextWriter Out { get; set; } = Console.Out;

        public void Boot()
        {
            foreach (var pair in Scenes.Table)
            {
                var name = pair.Key;
                var scene = pair.Value;
                Player.RegisterScene(name, () => Build(name, scene));
            }
            foreach (var prefab in Scenes.Prefabs)
            {
                foreach (var type in prefab.Value)
                {
                    Prefab(prefab.Key).GetComponent(type);
                }
            }
            foreach (var prefab in Scenes.PrefabArrays)
            {
                foreach (var array in prefab.Value)
                {
                    FillArray(Prefab(prefab.Key).GetComponents<Component>().First(c => HasField(c, array.Key)), array.Key, array.Value);
                }
            }
            SetFields(Scenes.Prefabs.Keys.Select(key => Prefab(key.Split(':')[0])).Distinct().ToList(), Scenes.PrefabFields);
            Player.LoadScene(Scenes.First);
        }

        void Build(string name, Scenes.Scene scene)
        {
            Player.NewSceneObject("UIManager").AddComponent<UIManager>();
            Player.NewSceneObject("GUICamera").AddComponent<Camera>();
            foreach (var other in scene.Objects)
            {
                Player.NewSceneObject(other);
            }
            var types = name == Scenes.First ? scene.Roots : Scenes.Common.Concat(scene.Roots);
            var objects = new List<GameObject>();
            foreach (var type in types)
            {
                var go = Player.NewSceneObject(type.Name);
                go.active = false;
                var component = go.AddComponent(type);
                foreach (var part in scene.Components.Where(part => part.Key.StartsWith(go.name + "/")))
                {
                    foreach (var other in part.Value)
                    {
                        go.transform.Find(part.Key.Substring(go.name.Length + 1)).gameObject.GetComponent(other);
                    }
                }
                Configure(component, scene);
                objects.Add(go);
            }
            SetFields(objects, scene.Fields);
            foreach (var go in objects)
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
            if (scene.Roots.Contains(component.GetType()))
            {
                ConfigureRoot(component, scene);
            }
            var sound = component as SoundManager;
            if (sound != null)
            {
                // the clips built into the scene: those the code plays without an asset bundle (blank art)
                var clips = new[] { "LoN_opening_64", "TSS_title_loop", "SoundBgm_Battle" };
                SetField(sound, "implantAudioClip", clips.Select(clip => new AudioClip { name = clip }).ToList());
            }
            if (component is CommonObject)
            {
                GameObject footer = null;
                if (scene.Footer)
                {
                    footer = (GameObject)Resources.Load("Common/Prefabs/Footer");
                    var menu = (UIScrollList)FieldValue(footer.GetComponent<Footer>(), "menuList");
                    if (menu.sceneItems.Length == 0)
                    {
                        menu.sceneItems = Scenes.FooterMenu.Select(entry => FooterItem(menu, entry.Key, entry.Value)).ToArray();
                    }
                }
                SetField(component, "FooterPrefab", footer);
            }
        }

        // A button of the footer prefab's menu: it calls its method of the footer when tapped.
        static GameObject FooterItem(UIScrollList menu, string name, string method)
        {
            var item = Player.NewSceneObject(name);
            item.transform.parent = menu.transform;
            var button = item.AddComponent<UIListItem>();
            button.scriptWithMethodToInvoke = menu.transform.parent.GetComponent<Footer>();
            button.methodToInvoke = method;
            return item;
        }

        // Serialized fields (by name) of the objects' components that name other objects of the scene or prefab assets;
        // the placeholder made for such a field goes.
        static void SetFields(IEnumerable<GameObject> objects, Dictionary<string, string> fields)
        {
            foreach (var component in objects.SelectMany(go => go.GetComponentsInChildren<MonoBehaviour>(true)).ToList())
            {
                foreach (var field in fields.Where(field => HasField(component, field.Key)))
                {
                    var old = FieldValue(component, field.Key);
                    var value = Resolve(field.Value, Field(component, field.Key).FieldType);
                    var placeholder = old as GameObject ?? (old is Component ? ((Component)old).gameObject : null);
                    if (placeholder != null && !ReferenceEquals(old, value) && placeholder.name == field.Key && placeholder.transform.parent == component.transform)
                    {
                        UnityEngine.Object.Destroy(placeholder);
                    }
                    SetField(component, field.Key, value);
                }
            }
        }

        // The scene's own settings of its root components: links, saved-inactive objects, filled arrays (each on the root it names).
        static void ConfigureRoot(Component component, Scenes.Scene scene)
        {
            foreach (var link in scene.Links)
            {
                var path = link.Key.Split('.');
                // "/Name": another root object of the scene, made before this one
                var other = link.Value.StartsWith("/");
                if (!HasField(component, path[0]) || (!other && !HasField(component, link.Value.Split('.')[0]))) continue;
                var owner = path.Take(path.Length - 1).Aggregate((object)component, FieldValue);
                var type = Field(owner, path.Last()).FieldType;
                var value = other ? Resolve(link.Value, type) : link.Value.Split('.').Aggregate((object)component, FieldValue);
                if (type.IsInstanceOfType(value))
                {
                    SetField(owner, path.Last(), value);
                }
            }
            for (var i = 0; i < scene.Panels.Length; i++)
            {
                if (component.transform.Find(scene.Panels[i]) == null) continue;
                var panel = component.transform.Find(scene.Panels[i]).GetComponent<UIPanel>();
                panel.index = i;
                GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>().AddChild(panel.gameObject);
            }
            foreach (var inactive in scene.Inactive.Where(path => component.transform.Find(path) != null))
            {
                component.transform.Find(inactive).gameObject.active = false;
            }
            foreach (var array in scene.Arrays.Where(array => HasField(component, array.Key)))
            {
                FillArray(component, array.Key, array.Value);
            }
        }

        // A serialized array or list of objects or components, filled with new children of the component's object.
        static void FillArray(Component component, string field, int length)
        {
            var items = (System.Collections.IList)FieldValue(component, field);
            var type = items.GetType().IsArray ? items.GetType().GetElementType() : items.GetType().GetGenericArguments()[0];
            var filled = Array.CreateInstance(type, length);
            for (var i = 0; i < length; i++)
            {
                var child = Player.NewSceneObject(field + (i + 1));
                child.transform.parent = component.transform;
                filled.SetValue(type == typeof(GameObject) ? (object)child : child.AddComponent(type), i);
            }
            SetField(component, field, items.GetType().IsArray ? filled : Activator.CreateInstance(items.GetType(), filled));
        }

        // "/Root/path/under/it": an object of the scene; otherwise a prefab asset. A component field gets its component.
        static object Resolve(string value, Type type)
        {
            GameObject go;
            if (value.StartsWith("/"))
            {
                var path = value.Substring(1).Split(new[] { '/' }, 2);
                go = Player.Roots().First(root => root.name == path[0]);
                go = path.Length == 1 ? go : go.transform.Find(path[1]).gameObject;
            }
            else
            {
                go = Prefab(value);
            }
            return typeof(Component).IsAssignableFrom(type) ? (object)go.GetComponent(type) : go;
        }

        // A prefab asset, or with "path:child/path" a child of it.
        static GameObject Prefab(string key)
        {
            var path = key.Split(':');
            var prefab = (GameObject)Resources.Load(path[0], typeof(GameObject));
            return path.Length == 1 ? prefab : prefab.transform.Find(path[1]).gameObject;
        }

        static string Text(string path)
        {
            return ((TextAsset)Resources.Load(path, typeof(TextAsset))).text;
        }

        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        static bool HasField(object target, string name)
        {
            return Field(target, name) != null;
        }

        static object FieldValue(object target, string name)
        {
            return Field(target, name).GetValue(target);
        }

        static void SetField(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        // Runs one command line; false on quit. As in Unity, an exception of the game's input handlers is logged.
        public bool Execute(string line)
        {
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
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#"))
            {
                return true;
            }
            switch (parts[0])
            {
                case "frames":
                    Player.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1);
                    break;
                case "show":
                    Show();
                    break;
                case "tap":
                    var control = Find(parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "");
                    if (control != null && !Tap(control))
                    {
                        Out.WriteLine("not tappable: " + Path(((Component)control).transform));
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
                    Out.WriteLine("commands: frames <n>, show, tap <name|path>, type <name> <text>, drag <name|path> <name|path|x,y>, hook <method> <arg>, quit");
                    break;
            }
            return true;
        }

        // A finger drag: the pointer presses the control, moves to the point and is lifted there; EZ GUI hands the control
        // PRESS, DRAG and RELEASE_OFF, and the mouse that the game's touch layer reads moves the same way.
        void Drag(AutoSpriteControlBase control, Vector3 to)
        {
            var from = control.transform.position;
            if (!control.controlIsEnabled || control.IsHidden())
            {
                Out.WriteLine("not draggable: " + Path(control.transform));
                return;
            }
            try
            {
                UnityEngine.Input.SetMouse(from, true);
                Pointer(control, POINTER_INFO.INPUT_EVENT.PRESS, from, from);
                Player.Frames(2);
                UnityEngine.Input.SetMouse(to, true);
                Pointer(control, POINTER_INFO.INPUT_EVENT.DRAG, from, to);
                Player.Frames(2);
            }
            finally
            {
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
            return button != null ? button.Tap() : ((UIListItemContainer)control).Tap();
        }

        // Every visible control whose path ends with the given name or path.
        public object Find(string name)
        {
            var controls = Controls().OrderBy(c => c is UIListItemContainer).ToList();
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
                .Where(c => (c is AutoSpriteControlBase && !((AutoSpriteControlBase)c).IsHidden()) || c is UIListItemContainer);
        }

        static IEnumerable<GameObject> Visible()
        {
            return Player.Roots().SelectMany(Subtree).Where(go => go.activeInHierarchy);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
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
            return Regex.Replace(text ?? "", @"\[#[0-9A-Fa-f]{6}\]", "").Replace("\n", " / ");
        }

        // The scene name, every visible text and control (with the path to tap), and the open dialog.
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
                    var item = parent == null ? null : parent.GetComponents<MonoBehaviour>().OfType<UIListItemContainer>().FirstOrDefault();
                    if (text != null && !text.IsHidden() && Plain(text.Text).Trim() != "" && (owner == null || owner.spriteText != text) && (item == null || item.spriteText != text))
                    {
                        Out.WriteLine("  text    " + Path(go.transform) + ": " + Plain(text.Text));
                    }
                    var control = c as AutoSpriteControlBase;
                    if (control != null && !control.IsHidden())
                    {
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
        }
    }
}
