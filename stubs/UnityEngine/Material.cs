// Stand-in for Unity's UnityEngine.Material (engine not available here): a bag of named properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object> { ["_Color"] = Color.white };

        /// <summary>
        /// Unity has no public parameterless Material constructor: it needs a shader or a source
        /// material.
        /// </summary>
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            m_props = new Dictionary<string, object>(source.m_props);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public bool HasProperty(string name) => m_props.ContainsKey(name);
        public Color GetColor(string name) => m_props.TryGetValue(name, out object v) && v is Color c ? c : default;
        public void SetColor(string name, Color value) => m_props[name] = value;
    }
}
