// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_template;     // a Resources prefab: not in the scene, never active
        internal string[] m_prefabTypes; // component type names of a placeholder prefab
        internal bool m_dontDestroy;
        internal bool m_registered; // known to the frame loop
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { EngineLoop.Register(this); }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_template = template;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_destroyed && !m_template && ActiveChain;
        internal bool ActiveChain
        {
            get { for (var t = m_transform; t != null; t = t.m_parent) if (!t.m_gameObject.m_activeSelf) return false; return true; }
        }
        internal bool InScene => !m_template && !m_destroyed && !m_transform.root.m_gameObject.m_template;
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag { get => m_tag; set => m_tag = value; }
        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// A tag that is not defined just compares unequal and gives false here, while Unity logs
        /// an error for it.
        /// </summary>
        public bool CompareTag(string tag) => m_tag == tag;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            EngineLoop.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = EngineLoop.AddComponentRaw(this, componentType);
            EngineLoop.RefreshActive(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));
        public Component[] GetComponents(Type type) { var r = new List<Component>(); Collect(type, r); return r.ToArray(); }
        void Collect(Type type, List<Component> r) { foreach (var c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (var ch in m_transform.m_children.ToArray())
            {
                c = ch.m_gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            CollectChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !m_activeSelf) return;
            Collect(type, r);
            foreach (var ch in m_transform.m_children.ToArray()) ch.m_gameObject.CollectChildren(type, includeInactive, r);
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (var t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.ActiveChain) continue;
                var c = t.m_gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        static T[] Cast<T>(Component[] a) { var r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i]; return r; }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            var parts = name.Trim('/').Split('/');
            // a path from an active object reaches its children whether they are active or not, as in the engine
            if (parts.Length > 1)
                foreach (var go in EngineLoop.SceneObjects())
                    if (go.activeInHierarchy && go.name == parts[0] && (!rooted || go.m_transform.m_parent == null)
                        && go.m_transform.Find(name.Trim('/').Substring(parts[0].Length + 1)) is Transform c) return c.gameObject;
            foreach (var go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.m_transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--) { t = t.m_parent; if (t == null || t.name != parts[i]) break; }
                if (i < 0 && (!rooted || t.m_parent == null)) return go;
            }
            return null;
        }
    }
}
