// Stand-in for UnityEngine.GameObject: active state, tag, layer, components (lookup by class or interface), Find, FindWithTag, SendMessage (headless engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeSelfValue = true;
        internal Engine.SceneData rootScene;   // set on roots that live in a scene; null for assets and detached clones
        private string tagValue = "Untagged";
        /// <summary>
        /// Any int is stored here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Engine.AddRoot(this, Engine.activeScene); }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            components.Add(tr);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes "Untagged"; Unity raises an error
        /// for a tag that is not defined in the project.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return tagValue == tag; }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return !destroyed && ChainActive && Scene != null; } }
        internal bool ChainActive
        {
            get { for (Transform t = tr; t != null; t = t.parentT) if (!t.go.activeSelfValue) return false; return true; }
        }
        internal Engine.SceneData Scene { get { return tr.root.go.rootScene; } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            Engine.ChangeHierarchy(this, () => activeSelfValue = value);
        }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
        public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Cast<T>(Find(this, typeof(T), 0, true, false)); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return First<T>(Find(this, typeof(T), 1, includeInactive, true)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Cast<T>(Find(this, typeof(T), 1, includeInactive, false)); }
        public T GetComponentInParent<T>() { return First<T>(Find(this, typeof(T), -1, false, true)); }

        // dir: 0 = this object only, 1 = this and its descendants (depth first), -1 = this and its parents.
        // Objects count as active by their own chain of activeSelf, so prefab assets can be searched too.
        internal static List<Component> Find(GameObject go, Type type, int dir, bool includeInactive, bool firstOnly)
        {
            var found = new List<Component>();
            Collect(go, type, dir, includeInactive, firstOnly, found);
            return found;
        }
        private static void Collect(GameObject go, Type type, int dir, bool includeInactive, bool firstOnly, List<Component> found)
        {
            if (dir == -1)
            {
                for (Transform t = go.tr; t != null && found.Count == 0; t = t.parentT)
                    if (t.go.ChainActive) Collect(t.go, type, 0, true, true, found);
                return;
            }
            if (!includeInactive && !go.ChainActive) return;
            foreach (Component c in go.components)
                if (type.IsInstanceOfType(c)) { found.Add(c); if (firstOnly) return; }
            if (dir == 1)
                foreach (Transform child in go.tr.children)
                {
                    Collect(child.go, type, 1, includeInactive, firstOnly, found);
                    if (firstOnly && found.Count > 0) return;
                }
        }
        internal static T[] Cast<T>(List<Component> list)
        {
            var a = new T[list.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)list[i];
            return a;
        }
        internal static T First<T>(List<Component> list) { return list.Count > 0 ? (T)(object)list[0] : default(T); }

        // A path ("A/B/C", from a root) or a plain name; active objects only.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string p = name.TrimStart('/');
                int slash = p.IndexOf('/');
                foreach (GameObject root in Engine.WorldRoots())
                    if (root.activeSelfValue && root.name == (slash < 0 ? p : p.Substring(0, slash)))
                    {
                        Transform t = slash < 0 ? root.tr : root.tr.Find(p.Substring(slash + 1));
                        if (t != null && t.go.activeInHierarchy) return t.go;
                    }
                return null;
            }
            foreach (GameObject go in Engine.WorldObjects(false)) if (go.name == name) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, while Unity throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.WorldObjects(false)) if (go.tagValue == tag) return go;
            return null;
        }

        // Calls the method on every MonoBehaviour of this object (enabled or not), as Unity's SendMessage does.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            if (!Engine.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
