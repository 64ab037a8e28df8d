// Stand-in for Unity's UnityEngine.Resources (engine not available here): reads <dataPath>/Resources;
// a prefab is a placeholder text file naming its root's component types, one a line
// ("child/path: Type" names a child and its component; "Type field=value" sets a serialized plain field,
// a curve as its keys "time:value,...", a list as its items "a,b,...", "field=" leaves a reference empty;
// "tag=Name" in place of a type sets the object's tag; "field=Prefabs/x" refers to another resource, as to an asset).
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
            if (any || t.IsAbstract || !typeof(Object).IsAssignableFrom(t)) return null;
            // sprites, clips, materials, textures...: a blank placeholder of the asked type
            string key = t.FullName + ":" + path;
            if (s_cache.TryGetValue(key, out var o)) return o;
            try { o = (Object)Activator.CreateInstance(t, true); } catch { return null; }
            o.name = Path.GetFileName(path);
            return s_cache[key] = o;
        }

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
                if (line.IndexOf('=') >= 0 && colon > line.IndexOf('=')) colon = -1; // a curve's "time:value" is no child path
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
                // "Type field=value ...": the values the prefab keeps in the component's serialized plain fields
                var words = n.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var type = FindType(words[0]);
                if (type == null) { Debug.LogWarning("Prefab '" + path + "': no component type named '" + words[0] + "'"); continue; }
                var comp = EngineLoop.AddComponentRaw(target, type);
                for (int i = 1; i < words.Length && comp != null; i++) SetField(path, comp, words[i]);
            }
            s_cache[key] = go;
            return go;
        }

        static object Value(Type t, string v) => t.IsEnum ? Enum.Parse(t, v) : Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);

        static void SetField(string path, Component comp, string assignment)
        {
            int eq = assignment.IndexOf('=');
            string name = eq > 0 ? assignment.Substring(0, eq) : assignment;
            for (var t = comp.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null || eq < 0) continue;
                string v = assignment.Substring(eq + 1);
                if (v.Length == 0) return; // "field=": a reference left empty (Cloner's wiring skips it)
                if (typeof(Object).IsAssignableFrom(f.FieldType)) { f.SetValue(comp, Load(v, f.FieldType)); return; } // "Prefabs/x": an asset
                if (f.FieldType == typeof(AnimationCurve)) // "time:value,time:value": the curve's keys
                {
                    f.SetValue(comp, new AnimationCurve(Array.ConvertAll(v.Split(','), k => new Keyframe(
                        float.Parse(k.Split(':')[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(k.Split(':')[1], System.Globalization.CultureInfo.InvariantCulture)))));
                    return;
                }
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) // "a,b,...": a list's items
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                    foreach (var item in v.Split(',')) list.Add(Value(f.FieldType.GetGenericArguments()[0], item));
                    f.SetValue(comp, list);
                    return;
                }
                f.SetValue(comp, Value(f.FieldType, v));
                return;
            }
            Debug.LogWarning("Prefab '" + path + "': " + comp.GetType().Name + " has no field to set from '" + assignment + "'");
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
            // the program's own assemblies (a test may run several programs side by side, each in its own load context)
            foreach (var a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies)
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
