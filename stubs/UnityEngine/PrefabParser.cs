// Stand-in for Unity's prefab files: reads a view written as plain text into a template GameObject (not in the scene).
//
// One GameObject a line, two spaces of indent per level, the first line is the root; blank lines are skipped.
//   [!]Name[: Comp, Comp(field=value, field=value)]      ! = starts inactive
// Comp is a component type by simple name; RectTransform(...) sets the object's transform.
// field is a field (any visibility) or a settable property of that component. Values:
//   numbers, bools, enums by name, strings bare · Vector2: numbers split by a space ("400 20")
//   @path: an object of this view relative to its root ("@" is the root, "@a/b" its child a's child b), or its component of the field's type
//   Mesh: a built-in (Quad, Cube, Sphere) · other art (Material...): any name, loaded as a blank placeholder · arrays: elements split by ';'
// Then, as Unity's loader would, a null GameObject/component field (public or [SerializeField]) binds to the first descendant of
// its object (depth first) named as the field; an empty array of them to all such descendants. Left-over null strings
// become "", null arrays empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabParser
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        class Pending { public Component Comp; public List<string> Values = new List<string>(); public int Line; }

        internal static GameObject Parse(string text, string path)
        {
            PlayerLoop.BuildDepth++;
            try { return Build(text, path); }
            finally { PlayerLoop.BuildDepth--; }
        }

        static GameObject Build(string text, string path)
        {
            List<GameObject> stack = new List<GameObject>();
            List<Pending> pending = new List<Pending>();
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string s = lines[i];
                if (s.Trim().Length == 0) continue;
                int sp = s.Length - s.TrimStart(' ').Length, depth = sp / 2;
                string where = path + ".prefab:" + (i + 1);
                if (sp % 2 != 0 || depth > stack.Count || (depth == 0 && stack.Count > 0)) throw new FormatException(where + ": bad indent");
                s = s.Substring(sp);
                bool inactive = s.StartsWith("!");
                if (inactive) s = s.Substring(1);
                int colon = s.IndexOf(':');
                GameObject go = new GameObject((colon < 0 ? s : s.Substring(0, colon)).Trim());
                go.m_ActiveSelf = !inactive;
                if (depth > 0)
                {
                    go.m_Transform.m_Parent = stack[depth - 1].m_Transform;
                    stack[depth - 1].m_Transform.m_Children.Add(go.m_Transform);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                foreach (string spec in Split(colon < 0 ? "" : s.Substring(colon + 1), ','))
                {
                    int paren = spec.IndexOf('(');
                    string tname = (paren < 0 ? spec : spec.Substring(0, paren)).Trim();
                    Type t = FindType(tname);
                    if (t == null) { Debug.LogError(where + ": no component type " + tname); continue; }
                    Pending p = new Pending { Comp = go.AddComponent(t), Line = i + 1 };
                    if (paren >= 0) p.Values.AddRange(Split(spec.Substring(paren + 1, spec.LastIndexOf(')') - paren - 1), ','));
                    pending.Add(p);
                }
            }
            if (stack.Count == 0) throw new FormatException(path + ".prefab: empty");
            GameObject root = stack[0];
            foreach (Pending p in pending)
                foreach (string v in p.Values)
                {
                    string where = path + ".prefab:" + p.Line;
                    int eq = v.IndexOf('=');
                    if (eq < 0) throw new FormatException(where + ": expected field=value in " + v);
                    Assign(p.Comp, v.Substring(0, eq).Trim(), v.Substring(eq + 1).Trim(), root, where);
                }
            foreach (GameObject g in PlayerLoop.Subtree(root, new List<GameObject>()))
                foreach (Component c in g.m_Components) Bind(c);
            return root;
        }

        // Splits at sep outside parentheses; pieces trimmed, empty ones dropped.
        static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            int level = 0;
            foreach (char ch in s)
            {
                if (ch == '(') level++;
                else if (ch == ')') level--;
                else if (level == 0 && ch == sep) { parts.Add(cur.ToString()); cur.Clear(); continue; }
                cur.Append(ch);
            }
            parts.Add(cur.ToString());
            return parts.ConvertAll(p => p.Trim()).FindAll(p => p.Length > 0);
        }

        static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type t in types)
                    if (found == null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Name == name) found = t;
            }
            return s_Types[name] = found;
        }

        static void Assign(object target, string name, string raw, GameObject root, string where)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any);
                if (f != null) { f.SetValue(target, Value(raw, f.FieldType, root, where)); return; }
                PropertyInfo p = t.GetProperty(name, Any);
                if (p != null && p.CanWrite) { p.SetValue(target, Value(raw, p.PropertyType, root, where)); return; }
            }
            Debug.LogError(where + ": " + target.GetType().Name + " has no field " + name);
        }

        static Array Collection(Type t, List<object> items)
        {
            Array a = Array.CreateInstance(t.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
            return a;
        }

        static object Value(string raw, Type type, GameObject root, string where)
        {
            if (type.IsArray)
                return Collection(type, Split(raw, ';').ConvertAll(p => Value(p, type.GetElementType(), root, where)));
            if (raw.StartsWith("@") && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                string path = raw.Substring(1).Trim();
                Transform t = path.Length == 0 ? root.m_Transform : root.m_Transform.Find(path);
                if (t == null) throw new FormatException(where + ": no object " + raw);
                if (!typeof(Component).IsAssignableFrom(type)) return t.m_GameObject;
                Component c = t.m_GameObject.GetComponent(type);
                if (c == null) throw new FormatException(where + ": " + raw + " has no " + type.Name);
                return c;
            }
            if (type == typeof(string)) return raw;
            if (type.IsEnum) return Enum.Parse(type, raw);
            if (type.IsPrimitive) return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
            if (type == typeof(Mesh)) return Mesh.GetBuiltin(raw);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(raw, type);
            if (type == typeof(Vector2))
            {
                string[] n = raw.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                return new Vector2(float.Parse(n[0], CultureInfo.InvariantCulture), float.Parse(n[1], CultureInfo.InvariantCulture));
            }
            throw new FormatException(where + ": can't read a " + type.Name + " from " + raw);
        }

        static void Bind(Component c)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                bool many = ft.IsArray;
                Type et = many ? ft.GetElementType() : ft;
                object v = f.GetValue(c);
                if (ft == typeof(string)) { if (v == null) f.SetValue(c, ""); continue; }
                bool reference = et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et);
                if (many && (v == null || ((Array)v).Length == 0))
                {
                    List<object> found = reference ? Named(c.m_GameObject, f.Name, et) : new List<object>();
                    if (v == null || found.Count > 0) f.SetValue(c, Collection(ft, found));
                }
                else if (!many && reference && v == null)
                {
                    List<object> found = Named(c.m_GameObject, f.Name, et);
                    if (found.Count > 0) f.SetValue(c, found[0]);
                }
            }
        }

        static List<object> Named(GameObject go, string name, Type type)
        {
            List<object> found = new List<object>();
            List<GameObject> tree = PlayerLoop.Subtree(go, new List<GameObject>());
            for (int i = 1; i < tree.Count; i++)
                if (tree[i].name == name)
                {
                    object o = type == typeof(GameObject) ? (object)tree[i] : tree[i].GetComponent(type);
                    if (o != null) found.Add(o);
                }
            return found;
        }
    }
}
