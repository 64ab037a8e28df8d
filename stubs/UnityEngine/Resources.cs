// Stand-in for Unity's UnityEngine.Resources (engine not available here): reads <dataPath>/Resources;
// a prefab is a placeholder text file naming its root's component types, one a line
// ("child/path: Type" names a child and its component; "tag=Name" in place of a type sets the object's tag).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var t = systemTypeInstance ?? typeof(Object);
            string file = Path.Combine(Application.dataPath, "Resources", path);
            bool any = t == typeof(Object);
            if (any || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = LoadPrefab(path, file);
                if (go != null) return any || t == typeof(GameObject) ? go : go.GetComponent(t);
                if (!any) return null;
            }
            if (any || t == typeof(TextAsset))
            {
                var ta = LoadText(path, file);
                if (ta != null || !any) return ta;
            }
            if (any || t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) return null;
            // sprites, clips, materials, textures...: a blank placeholder of the asked type
            string key = t.FullName + ":" + path;
            if (s_cache.TryGetValue(key, out var o)) return o;
            try { o = (Object)Activator.CreateInstance(t, true); } catch { return null; }
            o.name = Path.GetFileName(path);
            return s_cache[key] = o;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void ClearCache() => s_cache.Clear();

        static GameObject LoadPrefab(string path, string file)
        {
            string key = "prefab:" + path;
            if (s_cache.TryGetValue(key, out var o)) return (GameObject)o;
            if (!File.Exists(file + ".prefab")) return null;
            var names = new List<string>();
            foreach (var l in File.ReadAllLines(file + ".prefab"))
            {
                var s = l.Trim();
                if (s.Length > 0 && !s.StartsWith("#")) names.Add(s);
            }
            var go = new GameObject(Path.GetFileName(path), true) { m_prefabTypes = names.ToArray() };
            foreach (var line in names)
            {
                // "child/path: Type" puts a named child (and its component, if one is named) under the root
                var target = go;
                var n = line;
                int colon = line.IndexOf(':');
                if (colon >= 0)
                {
                    foreach (var part in line.Substring(0, colon).Trim().Split('/'))
                    {
                        var t = target.transform.Find(part);
                        if (t == null)
                        {
                            var c = new GameObject(part, false);
                            c.m_transform.m_parent = target.m_transform;
                            target.m_transform.m_children.Add(c.m_transform);
                            t = c.m_transform;
                        }
                        target = t.gameObject;
                    }
                    n = line.Substring(colon + 1).Trim();
                    if (n.Length == 0) continue;
                }
                if (n.StartsWith("tag=")) { target.tag = n.Substring(4); continue; } // the object's tag, as set in the editor
                var type = FindType(n);
                if (type == null) Debug.LogWarning("Prefab '" + path + "': no component type named '" + n + "'");
                else EngineLoop.AddComponentRaw(target, type);
            }
            s_cache[key] = go;
            return go;
        }

        static TextAsset LoadText(string path, string file)
        {
            string key = "text:" + path;
            if (s_cache.TryGetValue(key, out var o)) return (TextAsset)o;
            foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                if (File.Exists(file + ext))
                {
                    var ta = new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
                    s_cache[key] = ta;
                    return ta;
                }
            return null;
        }

        internal static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var t)) return t;
            t = Search(name);
            if (t == null)
            {
                try { Assembly.Load("Assembly-CSharp"); } catch { }
                t = Search(name);
            }
            return s_types[name] = t;
        }
        static Type Search(string name)
        {
            Type byName = null;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.FullName == name) return t;
                    if (t.Name == name && (byName == null || a.GetName().Name == "Assembly-CSharp")) byName = t;
                }
            }
            return byName;
        }
    }
}
