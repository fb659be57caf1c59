// Stand-in for the Unity engine: what scene and prefab files would wire up, done by reflection.
// Placeholders fill serialized GameObject/Component fields and supply missing components and children;
// Instantiate deep-clones a hierarchy and remaps the references inside it; SendMessage finds methods by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Wiring
    {
        /// <summary>
        /// Unity's own limit on nesting serialized classes is 10 levels. Past 6 here, no more
        /// placeholders are made, and nested serializable-class values are shared with the original
        /// instead of copied.
        /// </summary>
        private const int MaxDepth = 6;
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static bool CanSupply(Type type)
        {
            return type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.ContainsGenericParameters && type != typeof(Component);
        }

        internal static GameObject NewPlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.isPlaceholder = true;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        internal static Component AddComponent(GameObject go, Type type, int depth, HashSet<Type> path)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: cannot add " + (type == null ? "an unknown type" : type.Name) + " to " + go.name);
                return null;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (required != null && go.FindComponent(required) == null && CanSupply(required))
                    {
                        AddComponent(go, required, depth, path);
                    }
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Player.Report(e.InnerException ?? e);
                return null;
            }
            c.go = go;
            go.components.Add(c);
            path = path == null ? new HashSet<Type>() : new HashSet<Type>(path);
            path.Add(type);
            Fill(c, depth, path);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                Player.AddBehaviour(mb, go.lastActive);
            }
            return c;
        }

        // What deserialization would give: GameObject/Component fields get placeholder children named after the field,
        // arrays and lists are empty, strings are "", [Serializable] classes are constructed.
        private static void Fill(Component c, int depth, HashSet<Type> path)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                int length;
                if (Player.ArrayLengths.TryGetValue((c.GetType(), f.Name), out length) && depth < MaxDepth)
                {
                    f.SetValue(c, FilledArray(c, f.FieldType, f.Name, length, depth, path));
                    continue;
                }
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                Type ft = f.FieldType;
                object value = null;
                if (ft == typeof(string))
                {
                    value = "";
                }
                else if (ft.IsArray)
                {
                    value = Array.CreateInstance(ft.GetElementType(), 0);
                }
                else if (IsList(ft))
                {
                    value = Activator.CreateInstance(ft);
                }
                else if (ft != typeof(Transform) && CanSupply(ft) && FindInAncestors(c.transform, ft) != null)
                {
                    value = FindInAncestors(c.transform, ft);
                }
                else if (ft == typeof(GameObject) || ft == typeof(Transform) || (CanSupply(ft) && !path.Contains(ft)))
                {
                    if (depth >= MaxDepth)
                    {
                        continue;
                    }
                    var child = NewPlaceholder(f.Name, c.transform);
                    if (ft == typeof(GameObject))
                    {
                        value = child;
                    }
                    else if (ft == typeof(Transform))
                    {
                        value = child.transform;
                    }
                    else
                    {
                        value = AddComponent(child, ft, depth + 1, path);
                    }
                }
                else if (IsSerializableClass(ft) && ft.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
                {
                    value = Activator.CreateInstance(ft, true);
                }
                if (value != null)
                {
                    f.SetValue(c, value);
                }
            }
        }

        // An array or list that the file fills: placeholder children named field1, field2... with the item's component.
        private static object FilledArray(Component c, Type ft, string name, int length, int depth, HashSet<Type> path)
        {
            var itemType = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
            var items = Array.CreateInstance(itemType, length);
            for (int i = 0; i < length; i++)
            {
                var child = NewPlaceholder(name + (i + 1), c.transform);
                items.SetValue(itemType == typeof(GameObject) ? child : (object)AddComponent(child, itemType, depth + 1, path), i);
            }
            return ft.IsArray ? items : Activator.CreateInstance(ft, items);
        }

        // A scene wires a reference to an enclosing object's component to that component, not to a new child.
        private static Component FindInAncestors(Transform t, Type type)
        {
            for (; t != null; t = t.parent)
            {
                foreach (var component in t.gameObject.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (!serializedFields.TryGetValue(type, out fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(Declared))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                            && IsSerializableType(f.FieldType))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                serializedFields[type] = fields;
            }
            return fields;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            }
            if (IsList(t))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && (t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false)))
                || IsSerializableClass(t);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original.CloneAsset();
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map, 0);
            }
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            Player.RefreshActive(root);
            return original is Component ? (Object)map[original] : root;
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, false);
            g.tag = src.tag;
            g.layer = src.layer;
            g.isStatic = src.isStatic;
            g.isPlaceholder = src.isPlaceholder;
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            if (parent != null)
            {
                g.transform.parentTransform = parent;
                parent.children.Add(g.transform);
            }
            foreach (var c in src.components.ToArray())
            {
                if (c.isDestroyed)
                {
                    continue;
                }
                Component copy = g.transform;
                if (!(c is Transform))
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = g;
                    g.components.Add(copy);
                    var mb = copy as MonoBehaviour;
                    if (mb != null)
                    {
                        Player.AddBehaviour(mb, false);
                    }
                }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.transform.children.ToArray())
            {
                if (!child.isDestroyed)
                {
                    CloneTree(child.go, g.transform, map, pairs);
                }
            }
            return g;
        }

        // Serialized fields only, as Unity does; others keep the values the constructor gave them.
        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            var obj = value as Object;
            if (obj != null)
            {
                object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                    }
                }
                return copy;
            }
            Type type = value.GetType();
            if (IsList(type))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (IsSerializableClass(type) && depth < MaxDepth)
            {
                var copy = memberwiseClone.Invoke(value, null);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        // Depth first, from the object itself; inactive objects are skipped unless asked for.
        internal static List<Component> ComponentsInChildren(GameObject go, Type type, bool includeInactive)
        {
            return go.Subtree().Where(g => !g.isDestroyed && (includeInactive || g.ActiveChain()))
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.isDestroyed).ToList();
        }

        // GameObject.Find: a name, or a path "a/b" ("/a/b" from a root); active objects only, in creation order.
        internal static GameObject FindActive(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rooted = path.StartsWith("/", StringComparison.Ordinal);
            var parts = path.Trim('/').Split('/');
            foreach (var go in Player.LiveObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                var t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parentTransform;
                    if (t == null || t.go.name != parts[i])
                    {
                        break;
                    }
                }
                if (i < 0 && (!rooted || t.parentTransform == null))
                {
                    return go;
                }
            }
            return null;
        }

        internal static Type FindComponentType(string className)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(LoadableTypes)
                .FirstOrDefault(t => t != null && (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t));
        }

        internal static bool IsNamed(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (t.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types;
            }
        }

        // The most derived instance method of that name (any access) taking no parameter, or one when allowed.
        internal static MethodInfo FindMethod(Type type, string name, bool allowParameter)
        {
            var key = (type, name, allowParameter);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(Declared))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && (count == 0 || (count == 1 && allowParameter)))
                    {
                        found = m;
                        if (count == 0)
                        {
                            break;
                        }
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        private static object[] Arguments(MethodInfo m, object value)
        {
            return m.GetParameters().Length == 0 ? null : new[] { value };
        }

        internal static void SendMessage(GameObject go, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.isDestroyed)
                {
                    continue;
                }
                var m = FindMethod(mb.GetType(), methodName, true);
                if (m == null)
                {
                    continue;
                }
                received = true;
                var routine = Player.Call(m, mb, Arguments(m, value)) as IEnumerator;
                if (routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string methodName, object value)
        {
            var m = FindMethod(mb.GetType(), methodName, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Player.Call(m, mb, Arguments(m, value)) as IEnumerator;
        }
    }
}
