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
                    Resources.Load(prefab.Key, type);
                }
            }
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
                Configure(go.AddComponent(type), scene);
                objects.Add(go);
            }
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

        // The scene's own settings of its root component: components on its objects, links and values (those of
        // its fields), saved-inactive objects, filled arrays.
        static void ConfigureRoot(Component component, Scenes.Scene scene)
        {
            foreach (var part in scene.Parts.Where(p => HasField(component, p.Key)))
            {
                var target = part.Key.Split('.').Aggregate((object)component, FieldValue);
                foreach (var type in part.Value)
                {
                    (target as GameObject ?? ((Component)target).gameObject).AddComponent(type);
                }
            }
            foreach (var link in scene.Links.Where(l => HasField(component, l.Key)))
            {
                SetPath(component, link.Key, Scenes.Prefabs.ContainsKey(link.Value) ? Resources.Load(link.Value, typeof(GameObject))
                    : link.Value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Aggregate((object)component, FieldValue));
            }
            foreach (var value in scene.Values.Where(v => HasField(component, v.Key)))
            {
                SetPath(component, value.Key, value.Value);
            }
            foreach (var placed in scene.Parents)
            {
                component.transform.Find(placed.Key).parent = component.transform.Find(placed.Value);
            }
            for (var i = 0; i < scene.Panels.Length; i++)
            {
                var panel = component.transform.Find(scene.Panels[i]).GetComponent<UIPanel>();
                panel.index = i;
                GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>().AddChild(panel.gameObject);
            }
            foreach (var inactive in scene.Inactive)
            {
                component.transform.Find(inactive).gameObject.active = false;
            }
            foreach (var array in scene.Arrays.Where(a => HasField(component, a.Key)))
            {
                // a path of fields: the array of the component at its end
                var names = array.Key.Split('.');
                var owner = (Component)names.Take(names.Length - 1).Aggregate((object)component, FieldValue);
                var items = (System.Collections.IList)FieldValue(owner, names.Last());
                var type = items.GetType().IsArray ? items.GetType().GetElementType() : items.GetType().GetGenericArguments()[0];
                var filled = Array.CreateInstance(type, array.Value);
                for (var i = 0; i < array.Value; i++)
                {
                    var child = Player.NewSceneObject(names.Last() + (i + 1));
                    child.transform.parent = owner.transform;
                    filled.SetValue(child.AddComponent(type), i);
                }
                SetField(owner, names.Last(), items.GetType().IsArray ? filled : Activator.CreateInstance(items.GetType(), filled));
            }
        }

        static string Text(string path)
        {
            return ((TextAsset)Resources.Load(path, typeof(TextAsset))).text;
        }

        static object FieldValue(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        static bool HasField(object target, string path)
        {
            return target.GetType().GetField(path.Split('.')[0], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null;
        }

        static void SetPath(object target, string path, object value)
        {
            var names = path.Split('.');
            SetField(names.Take(names.Length - 1).Aggregate(target, FieldValue), names.Last(), value);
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
                    var name = parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "";
                    if (GUI.Press(name))    // a button drawn by OnGUI, named by its text
                    {
                        break;
                    }
                    var control = Find(name);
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
                    Out.WriteLine("commands: frames <n>, show, tap <name|path>, type <name> <text>, hook <method> <arg>, quit");
                    break;
            }
            return true;
        }

        static bool Tap(object control)
        {
            var button = control as AutoSpriteControlBase;
            return button != null ? button.Tap() : ((UIListItemContainer)control).Tap();
        }

        // Every visible control whose path ends with the given name or path.
        public object Find(string name)
        {
            var found = Controls().OrderBy(c => c is UIListItemContainer).FirstOrDefault(c => Path(c.transform) == name || Path(c.transform).EndsWith("/" + name));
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

        // The path of names from the root; a name that siblings share gets #2, #3... after the first.
        static string Path(Transform t)
        {
            var name = t.name;
            if (t.parent != null)
            {
                var same = 0;
                foreach (Transform sibling in t.parent)
                {
                    if (sibling == t) break;
                    if (sibling.name == t.name) same++;
                }
                name = same == 0 ? name : name + "#" + (same + 1);
            }
            return t.parent == null ? name : Path(t.parent) + "/" + name;
        }

        static string Plain(string text)
        {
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
