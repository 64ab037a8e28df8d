// Stand-in for Unity's UnityEngine.LayerMask (engine not available here): the built-in layer names only.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static string LayerToName(int layer) => layer >= 0 && layer < s_names.Length ? s_names[layer] : "";
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return System.Array.IndexOf(s_names, layerName);
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l != -1) mask |= 1 << l; }
            return mask;
        }
    }
}
