// Stand-in for Unity's prefab files: reads a view written as plain text into a template GameObject (not in the scene).
//
// One GameObject a line, two spaces of indent per level, the first line is the root; blank lines and lines starting with # are skipped.
//   [!]Name[: Comp, Comp(field=value, field=value)]      ! = starts inactive
// Comp is a component type by simple or full name; Transform(...) / RectTransform(...) set the object's transform.
// field is a field (any visibility) or a settable property of that component. Values:
//   numbers 1, -2.5 · bools true/false · enums by name (A|B for flags) · strings bare or "quoted, with \" and \\ escapes"
//   Vector2/Vector3/Vector4/Rect: numbers split by spaces ("0 1.5 2") · Quaternion: Euler angles "x y z" (or "x y z w")
//   Color: "r g b [a]" (0..1), "#RRGGBB[AA]" or a name (white, black...) · LayerMask: an int
//   @path: an object of this view relative to its root ("@" is the root, "@a/b" its child a's child b), or its component of the field's type
//   GameObject or component not starting with @: another view by its Resources path · Mesh: a built-in (Quad, Plane, Cube, Sphere)
//   other art (Material, Sprite, Texture, AudioClip...): any name, loaded as a blank placeholder · arrays and lists: elements split by ';' · null
// Then, as Unity's loader would, a null GameObject/component field (public or [SerializeField]) binds to the first descendant of
// its object (depth first) named as the field; an empty array or list of them to all such descendants. Left-over null strings
// become "", null arrays and lists empty.
using System;
using System.Collections;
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

        class Pending { public GameObject Go; public Component Comp; public List<string> Values = new List<string>(); public int Line; }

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
                if (s.Trim().Length == 0 || s.TrimStart().StartsWith("#")) continue;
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
                    Pending p = new Pending { Go = go, Line = i + 1 };
                    if (typeof(Transform).IsAssignableFrom(t)) go.AddComponent(t);
                    else { p.Comp = (Component)Activator.CreateInstance(t, true); go.Attach(p.Comp); }
                    if (paren >= 0) p.Values.AddRange(Split(spec.Substring(paren + 1, spec.LastIndexOf(')') - paren - 1), ','));
                    pending.Add(p);
                }
            }
            if (stack.Count == 0) throw new FormatException(path + ".prefab: empty");
            GameObject root = stack[0];
            foreach (Pending p in pending)
                if (p.Comp != null)
                    foreach (object a in p.Comp.GetType().GetCustomAttributes(typeof(RequireComponent), true))
                        foreach (Type r in ((RequireComponent)a).Types())
                            if (p.Go.GetComponent(r) == null) p.Go.AddComponent(r);
            foreach (Pending p in pending)
                foreach (string v in p.Values)
                {
                    string where = path + ".prefab:" + p.Line;
                    int eq = v.IndexOf('=');
                    if (eq < 0) throw new FormatException(where + ": expected field=value in " + v);
                    Assign(p.Comp ?? p.Go.m_Transform, v.Substring(0, eq).Trim(), v.Substring(eq + 1).Trim(), root, where);
                }
            foreach (GameObject g in PlayerLoop.Subtree(root, new List<GameObject>()))
                foreach (Component c in g.m_Components) Bind(c);
            return root;
        }

        // Splits at sep outside parentheses and quotes; pieces trimmed, empty ones dropped.
        static List<string> Split(string s, char sep)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            int level = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (quoted && ch == '\\' && i + 1 < s.Length) { cur.Append(ch).Append(s[++i]); continue; }
                if (ch == '"') quoted = !quoted;
                else if (!quoted && ch == '(') level++;
                else if (!quoted && ch == ')') level--;
                else if (!quoted && level == 0 && ch == sep) { parts.Add(cur.ToString()); cur.Clear(); continue; }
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
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && (t.FullName == name || t.Name == name))
                    {
                        if (found != null && found != t && t.FullName != name && found.FullName != name)
                            throw new FormatException("Component name " + name + " is ambiguous: " + found.FullName + ", " + t.FullName);
                        if (found == null || t.FullName == name) found = t;
                    }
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

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static Type Element(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }
        static IList Collection(Type t, List<object> items)
        {
            IList l = t.IsArray ? Array.CreateInstance(t.GetElementType(), items.Count) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < items.Count; i++) if (t.IsArray) l[i] = items[i]; else l.Add(items[i]);
            return l;
        }

        static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
            StringBuilder b = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 2 < s.Length) { i++; b.Append(s[i] == 'n' ? '\n' : s[i]); }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        static float[] Numbers(string s)
        {
            return Array.ConvertAll(s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), n => float.Parse(n, CultureInfo.InvariantCulture));
        }

        static object Value(string raw, Type type, GameObject root, string where)
        {
            if (raw == "null") return null;
            if (type.IsArray || IsList(type))
                return Collection(type, Split(raw, ';').ConvertAll(p => Value(p, Element(type), root, where)));
            bool objectRef = type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type);
            if (objectRef && raw.StartsWith("@"))
            {
                string path = raw.Substring(1).Trim();
                Transform t = path.Length == 0 ? root.m_Transform : root.m_Transform.Find(path);
                if (t == null) throw new FormatException(where + ": no object " + raw);
                if (!typeof(Component).IsAssignableFrom(type)) return t.m_GameObject;
                Component c = t.m_GameObject.GetComponent(type);
                if (c == null) throw new FormatException(where + ": " + raw + " has no " + type.Name);
                return c;
            }
            string s = Unquote(raw);
            if (type == typeof(string)) return s;
            if (type == typeof(bool)) return bool.Parse(s);
            if (type.IsEnum) return Enum.Parse(type, s.Replace('|', ','));
            if (type.IsPrimitive) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
            if (type == typeof(Color)) return ParseColor(s);
            if (type == typeof(Quaternion))
            {
                float[] q = Numbers(s);
                return q.Length == 4 ? new Quaternion(q[0], q[1], q[2], q[3]) : Quaternion.Euler(q[0], q[1], q[2]);
            }
            if (type == typeof(Mesh)) return Mesh.GetBuiltin(s);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object o = Resources.Load(s, type == typeof(Object) ? typeof(GameObject) : type);
                if (o == null) throw new FormatException(where + ": no view " + s);
                return o;
            }
            MethodInfo fromInt = type.GetMethod("op_Implicit", new[] { typeof(int) });
            if (fromInt != null && fromInt.ReturnType == type) return fromInt.Invoke(null, new object[] { int.Parse(s, CultureInfo.InvariantCulture) });
            if (type.IsValueType)
            {
                object box = Activator.CreateInstance(type);
                FieldInfo[] fs = Array.FindAll(type.GetFields(BindingFlags.Instance | BindingFlags.Public), f => f.FieldType == typeof(float));
                Array.Sort(fs, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
                float[] n = Numbers(s);
                for (int i = 0; i < n.Length && i < fs.Length; i++) fs[i].SetValue(box, n[i]);
                return box;
            }
            throw new FormatException(where + ": can't read a " + type.Name + " from " + raw);
        }

        static Color ParseColor(string s)
        {
            if (s.StartsWith("#"))
            {
                uint v = uint.Parse(s.Substring(1), NumberStyles.HexNumber);
                if (s.Length == 7) v = (v << 8) | 0xFF;
                return new Color((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            }
            if (char.IsLetter(s[0]))
            {
                PropertyInfo p = typeof(Color).GetProperty(s, BindingFlags.Public | BindingFlags.Static);
                if (p == null) throw new FormatException("no color " + s);
                return (Color)p.GetValue(null);
            }
            float[] n = Numbers(s);
            return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
        }

        static void Bind(Component c)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                bool many = ft.IsArray || IsList(ft);
                Type et = many ? Element(ft) : ft;
                object v = f.GetValue(c);
                if (ft == typeof(string)) { if (v == null) f.SetValue(c, ""); continue; }
                bool reference = et == typeof(GameObject) || typeof(Component).IsAssignableFrom(et);
                if (many && (v == null || ((IList)v).Count == 0))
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
