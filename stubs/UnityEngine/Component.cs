// Stand-in for Unity's UnityEngine.Component (engine not available here).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Forwards lookups and the tag to the GameObject in m_gameObject; with no owner these calls
    /// throw NullReferenceException while transform gives null, a state Unity components never
    /// have.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject?.m_transform;
        public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
        public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);
        internal override string GetName() => m_gameObject != null ? m_gameObject.name : base.GetName();
        internal override void SetName(string v) { if (m_gameObject != null) m_gameObject.name = v; else base.SetName(v); }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
    }
}
