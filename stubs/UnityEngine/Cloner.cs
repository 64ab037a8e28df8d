// Stand-in for the Unity engine's object cloning behind Object.Instantiate (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A shallow copy of every field, serialized or not, with reference fields shared;
                // Unity builds such a copy through its serializer.
                var o = (Object)s_memberwiseClone.Invoke(original, null);
                o.NewId();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
            // Unlike Unity, a source carrying m_prefabTypes also gets the clone's empty serialized
            // references wired or filled in, after copying and before renaming.
            if (src.m_prefabTypes != null)
            {
                var parts = root.GetComponentsInChildren<Component>(true); // the prefab's own parts, before any filling
                foreach (var pt in root.GetComponentsInChildren<Transform>(true)) Fill(pt.gameObject, pt == root.m_transform ? 0 : 1, parts, src.m_prefabTypes); // the root and its named children
            }
            root.name = src.name + "(Clone)";

            var st = src.m_transform; var t = root.m_transform;
            Vector3 wp = st.position, ws = st.lossyScale; Quaternion wr = st.rotation;
            t.m_parent = parent;
            parent?.m_children.Add(t);
            if (pos != null) { t.position = pos.Value; t.rotation = rot.Value; }
            else if (parent == null) { t.position = wp; t.rotation = wr; }
            else if (worldSpace)
            {
                t.position = wp; t.rotation = wr;
                var ps = parent.lossyScale;
                t.m_localScale = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
            if (parent == null || parent.m_gameObject.m_registered)
            {
                EngineLoop.RegisterTree(root);
                EngineLoop.RefreshActive(root);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { m_activeSelf = src.m_activeSelf, tag = src.tag, layer = src.layer };
            if (src.m_transform is RectTransform sr)
            {
                EngineLoop.SwapToRect(go);
                var r = (RectTransform)go.m_transform;
                r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.pivot = sr.pivot; r.sizeDelta = sr.sizeDelta;
            }
            var t = go.m_transform;
            t.m_localPosition = src.m_transform.m_localPosition;
            t.m_localRotation = src.m_transform.m_localRotation;
            t.m_localScale = src.m_transform.m_localScale;
            map[src] = go;
            map[src.m_transform] = t;
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_gameObject = go;
                if (n is Behaviour b) b.m_enabled = ((Behaviour)c).m_enabled;
                if (n is MonoBehaviour mb) mb.m_methods = ((MonoBehaviour)c).m_methods;
                go.m_components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.m_transform.m_children)
            {
                var cg = CloneTree(ch.m_gameObject, map);
                cg.m_transform.m_parent = t;
                t.m_children.Add(cg.m_transform);
            }
            return go;
        }

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;
        static bool Serialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false);
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Copies what Unity's serializer would carry from src to dst (a fresh instance).
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            (src as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && !Serialized(f))) continue;
                    if (CopyValue(f.FieldType, f.GetValue(src), map, depth, out var nv)) f.SetValue(dst, nv);
                }
            }
            (dst as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        static bool CopyValue(Type ft, object v, Dictionary<object, object> map, int depth, out object nv)
        {
            nv = v;
            if (typeof(Delegate).IsAssignableFrom(ft)) return false;
            if (ft.IsValueType || ft == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(ft)) { if (v != null && map.TryGetValue(v, out var m)) nv = m; return true; }
            if (ft.IsArray)
            {
                if (v == null) return true;
                var a = (Array)v; var et = ft.GetElementType();
                var n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(et, a.GetValue(i), map, depth, out var e) ? e : a.GetValue(i), i);
                nv = n; return true;
            }
            if (IsList(ft))
            {
                if (v == null) return true;
                var et = ft.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(ft);
                foreach (var x in (IList)v) n.Add(CopyValue(et, x, map, depth, out var e) ? e : x);
                nv = n; return true;
            }
            // Nested plain classes are copied only below depth 8; Unity's serializer allows 10
            // levels.
            if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && depth < 8)
            {
                // A null stays null; Unity's serializer gives such a field a new instance.
                if (v == null) return true;
                // Copies as the value's runtime type; Unity's serializer, without
                // SerializeReference, stores the field's declared type.
                var vt = v.GetType();
                object n;
                try { n = Activator.CreateInstance(vt, true); } catch { n = RuntimeHelpers.GetUninitializedObject(vt); }
                CopyFields(v, n, map, depth + 1);
                nv = n; return true;
            }
            return false;
        }

        // A prefab placeholder's wiring (root and named children): null serialized references get the child named after the field (for the root, at any depth), else new children holding what they name ("field=" leaves one empty).
        static void Fill(GameObject go, int depth, Component[] parts, string[] lines)
        {
            foreach (var comp in go.m_components.ToArray())
            {
                if (comp is Transform) continue;
                for (var t = comp.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields))
                    {
                        if (f.IsInitOnly || !Serialized(f) || f.IsDefined(typeof(HideInInspector), true)) continue;
                        var ft = f.FieldType;
                        var v = f.GetValue(comp);
                        if (v is Object ov ? ov != null : v != null) continue;
                        if (Array.Exists(lines, l => (l + " ").Contains(" " + f.Name + "= "))) continue; // "field=": left empty in the editor
                        var et = ft.IsArray ? ft.GetElementType() : ft;
                        var nt = (typeof(Component).IsAssignableFrom(et) || et == typeof(GameObject)) ? go.m_transform.Find(f.Name)
                            ?? (depth == 0 ? go.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == f.Name) : null) : null; // the root's fields: a deeper child too, as the editor links any
                        Func<Transform, object> part = x => et == typeof(GameObject) ? x.gameObject : et == typeof(Transform) ? x : (object)x.GetComponent(et);
                        if (nt != null && ft.IsArray)
                        {
                            var items = nt.m_children.Select(part).Where(x => x != null).ToArray(); // an array field: the parts under the child named after it
                            var arr = Array.CreateInstance(et, items.Length);
                            for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                            f.SetValue(comp, arr);
                        }
                        else if (nt != null && (part(nt) ?? (et.IsAbstract || et.ContainsGenericParameters ? null : EngineLoop.AddComponentRaw(nt.gameObject, et))) is object named)
                            f.SetValue(comp, named); // wired to the child named after the field (given the component if it lacks it)
                        else if (ft.IsArray) f.SetValue(comp, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (IsList(ft)) f.SetValue(comp, Activator.CreateInstance(ft));
                        else if (v == null && ft.IsClass && ft != typeof(string) && !typeof(Delegate).IsAssignableFrom(ft) && !typeof(Object).IsAssignableFrom(ft)
                            && (ft.IsSerializable || ft == typeof(AnimationCurve) || ft == typeof(GUIStyle) || ft.Namespace == "UnityEngine.Events") && ft.GetConstructor(Type.EmptyTypes) != null)
                            f.SetValue(comp, Activator.CreateInstance(ft)); // serialized plain classes are never null in the engine
                        else if (depth < 2 && ft == typeof(GameObject)) f.SetValue(comp, NewChild(go, f.Name));
                        else if (depth <= 1 && typeof(Component).IsAssignableFrom(ft) && ft != typeof(Transform) && Array.Find(parts, p => ft.IsInstanceOfType(p) && p != comp && (depth == 0 || p.transform.parent == null)) is Component own)
                            f.SetValue(comp, own); // wired to the prefab's own part; a named child's, to a part on the root (every object has a Transform: those get their own child)
                        else if (depth < 2 && typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters)
                        {
                            var child = NewChild(go, f.Name);
                            f.SetValue(comp, ft == typeof(Transform) ? child.m_transform : EngineLoop.AddComponentRaw(child, ft));
                            Fill(child, depth + 1, parts, lines);
                        }
                    }
            }
        }
        static GameObject NewChild(GameObject parent, string name)
        {
            var c = new GameObject(name, false);
            c.m_transform.m_parent = parent.m_transform;
            parent.m_transform.m_children.Add(c.m_transform);
            return c;
        }
    }
}
