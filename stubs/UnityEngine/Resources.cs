// Stand-in for UnityEngine.Resources (loading the JSON asset tree under Engine.ResourcesRoot) and for Unity's serialization: prefab/asset/scene reading and Instantiate's field copy (headless engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        // One object per path, as in Unity; placeholders are keyed by type too.
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            Object o = LoadAsset(path);
            // A missing art asset yields a cached blank placeholder here, where Unity's
            // Resources.Load returns null.
            if (o == null) return IsArt(type) ? Placeholder(path, type) : null;
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        /// <summary>
        /// Loads synchronously, so the request already holds its asset when returned, where Unity
        /// fills it in over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }
        /// <summary>
        /// Unloads nothing and leaves the cache as it is, where Unity frees assets that are no
        /// longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static Object LoadAsset(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (cache.TryGetValue(path, out Object o) && !Object.IsNull(o)) return o;
            string file = Path.Combine(Engine.ResourcesRoot, path + ".json");
            return File.Exists(file) ? Serializer.LoadFile(file, path) : null;
        }

        // Art types (not GameObject, Component or ScriptableObject) that have no file become a blank object named after the path.
        internal static bool IsArt(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract && t != typeof(GameObject)
                && !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);
        }

        internal static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object o) && !Object.IsNull(o)) return o;
            o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return cache[key] = o;
        }
    }

    internal static class Serializer
    {
        // One read: the roots built (for "$ref" paths) and the field values to fill once every object exists.
        private sealed class Build
        {
            public readonly List<GameObject> roots = new List<GameObject>();
            public readonly List<(object target, JsonElement json, GameObject root)> fills = new List<(object, JsonElement, GameObject)>();
            public void Finish() { foreach (var f in fills) Fill(f.target, f.json, f.root, this); }
        }

        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        // A GameObject prefab (kept inactive in the world: never gets lifecycle calls) or a "$type" asset.
        internal static Object LoadFile(string file, string path)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Options))
            {
                JsonElement r = doc.RootElement;
                var b = new Build();
                if (r.TryGetProperty("$type", out JsonElement t))
                {
                    Type type = FindType(t.GetString());
                    if (type == null || !typeof(Object).IsAssignableFrom(type)) { Debug.LogError("Resources: unknown asset type " + t.GetString() + " in " + path); return null; }
                    var asset = (Object)New(type);
                    asset.name = Path.GetFileName(path);
                    Resources.cache[path] = asset;
                    Fill(asset, r, null, b);
                    if (asset is ScriptableObject) Engine.AwakeAsset(asset);
                    return asset;
                }
                GameObject go = BuildObject(r, null, b, null);
                b.roots.Add(go);
                Resources.cache[path] = go;
                b.Finish();
                return go;
            }
        }

        // Scene file: {"roots":[...]}; all roots exist before any Awake runs.
        internal static void LoadScene(string file, Engine.SceneData scene)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Options))
            {
                var b = new Build();
                if (doc.RootElement.TryGetProperty("roots", out JsonElement roots))
                    foreach (JsonElement r in roots.EnumerateArray()) b.roots.Add(BuildObject(r, null, b, null));
                b.Finish();
                foreach (GameObject go in b.roots) Engine.AddRoot(go, scene);
                foreach (GameObject go in b.roots) if (go.activeInHierarchy) Engine.Activate(go);
            }
        }

        private static GameObject BuildObject(JsonElement e, Transform parent, Build b, GameObject root)
        {
            JsonElement v, comps = default(JsonElement);
            bool hasComps = e.TryGetProperty("components", out comps), rect = false;
            if (hasComps)
                foreach (JsonElement c in comps.EnumerateArray())
                    if (c.TryGetProperty("$type", out v) && FindType(v.GetString()) == typeof(RectTransform)) rect = true;
            var go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : "GameObject", rect);
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
            if (e.TryGetProperty("active", out v)) go.activeSelfValue = v.GetBoolean();
            if (e.TryGetProperty("position", out v)) go.tr.lp = (Vector3)Read(v, typeof(Vector3), null, null, b);
            if (e.TryGetProperty("rotation", out v)) go.tr.lr = (Quaternion)Read(v, typeof(Quaternion), null, null, b);
            if (e.TryGetProperty("scale", out v)) go.tr.ls = (Vector3)Read(v, typeof(Vector3), null, null, b);
            if (parent != null) { go.tr.parentT = parent; parent.children.Add(go.tr); }
            root = root ?? go;
            if (hasComps)
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    string typeName = c.TryGetProperty("$type", out v) ? v.GetString() : null;
                    Type type = FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogError("Resources: unknown component type " + typeName + " on " + go.name); continue; }
                    Component comp = typeof(Transform).IsAssignableFrom(type) ? go.tr : Engine.CreateComponent(go, type);
                    if (comp is Behaviour bh && c.TryGetProperty("enabled", out v)) bh.enabledValue = v.GetBoolean();
                    b.fills.Add((comp, c, root));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement child in v.EnumerateArray()) BuildObject(child, go.tr, b, root);
            return go;
        }

        // ---- field rules ----
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Public and [SerializeField] instance fields (inherited too) of a serializable type; not static, const, readonly or [NonSerialized].
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType, false))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        private static bool IsSerializable(Type t, bool element)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || IsUnityStruct(t) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return !element && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), true);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return !element && IsSerializable(t.GetGenericArguments()[0], true);
            return IsPlainSerializable(t);
        }

        private static bool IsPlainSerializable(Type t)
        {
            return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System") && !typeof(Object).IsAssignableFrom(t);
        }

        private static bool IsUnityStruct(Type t)
        {
            return t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect) || t == typeof(LayerMask);
        }

        private static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // As Unity leaves them after loading: no null strings, arrays, lists or nested serializable objects.
        private static object Empty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return New(t);
            // Nested objects are only created down to depth 7, short of Unity's serialization
            // depth limit of 10, so fields deeper than that stay null here.
            if (depth < 7 && (IsPlainSerializable(t) && !t.IsValueType || typeof(UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract))
            {
                object o = New(t);
                foreach (FieldInfo f in SerializedFields(t))
                    if (f.GetValue(o) == null) f.SetValue(o, Empty(f.FieldType, depth + 1));
                return o;
            }
            return null;
        }

        // ---- reading JSON values ----
        private static void Fill(object target, JsonElement json, GameObject root, Build b)
        {
            FieldInfo[] fields = SerializedFields(target.GetType());
            foreach (FieldInfo f in fields)
            {
                try
                {
                    if (json.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Read(v, f.FieldType, f.GetValue(target), root, b));
                    else if (f.GetValue(target) == null) f.SetValue(target, Empty(f.FieldType, 0));
                }
                catch (Exception e) { Debug.LogError("Resources: field " + target.GetType().Name + "." + f.Name + ": " + e.Message); }
            }
            foreach (JsonProperty p in json.EnumerateObject())
                if (p.Name != "$type" && p.Name != "enabled" && Array.Find(fields, f => f.Name == p.Name) == null)
                    Debug.LogWarning("Resources: " + target.GetType().Name + " has no serialized field '" + p.Name + "'");
        }

        private static float F(JsonElement e, string name, float def = 0f)
        {
            return e.TryGetProperty(name, out JsonElement v) ? v.GetSingle() : def;
        }

        private static object Read(JsonElement v, Type t, object existing, GameObject root, Build b)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive)
                return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? (object)v.GetString() : v.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) return new Vector2(F(v, "x"), F(v, "y"));
            if (t == typeof(Vector3)) return new Vector3(F(v, "x"), F(v, "y"), F(v, "z"));
            // Rotations are read as Euler angles in degrees, not the x, y, z, w components Unity
            // serializes; any "w" property is ignored.
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(v, "x"), F(v, "y"), F(v, "z"));
            if (t == typeof(Color)) return new Color(F(v, "r"), F(v, "g"), F(v, "b"), F(v, "a", 1f));
            if (t == typeof(Rect)) return new Rect(F(v, "x"), F(v, "y"), F(v, "width"), F(v, "height"));
            if (t == typeof(LayerMask))
            {
                if (v.ValueKind == JsonValueKind.Number) return (LayerMask)v.GetInt32();
                var names = new List<string>();
                if (v.ValueKind == JsonValueKind.String) names.Add(v.GetString());
                else foreach (JsonElement n in v.EnumerateArray()) names.Add(n.GetString());
                return (LayerMask)LayerMask.GetMask(names.ToArray());
            }
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return ReadEvent(v, t, existing as UnityEventBase, root, b);
            if (typeof(Object).IsAssignableFrom(t)) return ReadReference(v, t, root, b);
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Read(item, et, null, root, b), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                var list = (IList)New(t);
                foreach (JsonElement item in v.EnumerateArray()) list.Add(Read(item, et, null, root, b));
                return list;
            }
            object o = existing ?? New(t);
            Fill(o, v, root, b);
            return o;
        }

        // A resource path string, or {"$ref":"Child/Path"} inside the same prefab (or another root of the same scene).
        private static Object ReadReference(JsonElement v, Type t, GameObject root, Build b)
        {
            if (v.ValueKind == JsonValueKind.String)
            {
                string path = v.GetString();
                if (string.IsNullOrEmpty(path)) return null;
                Object o = typeof(Component).IsAssignableFrom(t) ? (Resources.LoadAsset(path) as GameObject)?.GetComponent(t) : Resources.Load(path, t);
                if (o == null) Debug.LogWarning("Resources: nothing at '" + path + "' for a " + t.Name);
                return o;
            }
            string refPath = v.TryGetProperty("$ref", out JsonElement r) ? r.GetString() : null;
            GameObject go = Resolve(refPath, root, b);
            if (go == null) { Debug.LogError("Resources: no object at $ref '" + refPath + "' for a " + t.Name); return null; }
            if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
            return t.IsInstanceOfType(go) ? go : null;
        }

        private static GameObject Resolve(string path, GameObject root, Build b)
        {
            if (path == null || root == null) return null;
            if (path.Length == 0) return root;
            Transform t = root.tr.Find(path);
            if (t != null) return t.go;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject other in b.roots)
                if (other.name == first) { t = slash < 0 ? other.tr : other.tr.Find(path.Substring(slash + 1)); if (t != null) return t.go; }
            return null;
        }

        // {"calls":[{"target":"Path","type":"Component","method":"Name"}]}: inspector-bound calls.
        private static UnityEventBase ReadEvent(JsonElement v, Type t, UnityEventBase ev, GameObject root, Build b)
        {
            ev = ev ?? (UnityEventBase)New(t);
            if (!v.TryGetProperty("calls", out JsonElement calls)) return ev;
            foreach (JsonElement call in calls.EnumerateArray())
            {
                JsonElement p;
                string path = call.TryGetProperty("target", out p) ? p.GetString() : "";
                string typeName = call.TryGetProperty("type", out p) ? p.GetString() : null;
                string method = call.TryGetProperty("method", out p) ? p.GetString() : null;
                GameObject go = Resolve(path, root, b);
                Object target = go;
                if (go != null && !string.IsNullOrEmpty(typeName) && typeName != "GameObject" && typeName != "UnityEngine.GameObject")
                    target = go.components.Find(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
                if (target == null) { Debug.LogError("Resources: UnityEvent target '" + path + "' (" + typeName + ") not found"); continue; }
                ev.AddPersistentCall(target, method);
            }
            return ev;
        }

        // ---- types ----
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        private static bool referencesLoaded;

        // Full name in any loaded assembly (game or stubs); a bare class name is accepted too.
        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (typeCache.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((found = a.GetType(name) ?? a.GetType("UnityEngine." + name)) != null) return typeCache[name] = found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types) if (t != null && t.Name == name && typeof(Object).IsAssignableFrom(t)) return typeCache[name] = t;
            }
            if (referencesLoaded) return null;
            referencesLoaded = true;   // the game assembly may not be loaded yet: load what the loaded assemblies reference, once
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (AssemblyName n in a.GetReferencedAssemblies())
                    try { Assembly.Load(n); } catch (Exception) { }
            return FindType(name);
        }

        // ---- Instantiate ----
        // Builds a copy of the hierarchy (detached, so nothing wakes up yet) and fills map with original -> copy.
        internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<Component>();
            GameObject clone = CopyObject(src, null, map, pairs);
            foreach (Component c in pairs) CopyFields(c, map[c], map, 0);
            return clone;
        }

        private static GameObject CopyObject(GameObject s, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
        {
            var g = new GameObject(s.name, s.tr is RectTransform);
            g.tag = s.tag; g.layer = s.layer; g.activeSelfValue = s.activeSelfValue;
            g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
            if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
            map[s] = g;
            map[s.tr] = g.tr;
            pairs.Add(s.tr);
            foreach (Component c in s.components)
            {
                if (c is Transform) continue;
                Component n = Engine.CreateComponent(g, c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                map[c] = n;
                pairs.Add(c);
            }
            foreach (Transform child in s.tr.children) CopyObject(child.go, g.tr, map, pairs);
            return g;
        }

        internal static Object CloneAsset(Object original)
        {
            var n = (Object)New(original.GetType());
            CopyFields(original, n, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            n.name = original.name + "(Clone)";
            if (n is ScriptableObject) Engine.AwakeAsset(n);
            return n;
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = f.GetValue(src);
                f.SetValue(dst, v == null ? Empty(f.FieldType, depth) : CopyValue(v, map, depth));
            }
        }

        // Serialized values by value; references into the cloned hierarchy point at the copy, others are kept.
        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is UnityEventBase ev)
            {
                var n = (UnityEventBase)New(v.GetType());
                n.CopyPersistentCallsFrom(ev, x => x != null && map.TryGetValue(x, out Object y) ? y : x);
                return n;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || IsUnityStruct(t)) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)New(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth));
                return copy;
            }
            if (depth > 10) return null;
            object obj = New(t);
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}
