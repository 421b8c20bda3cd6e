// Stand-in for Unity's Instantiate: deep copy of a hierarchy, serialized fields copied, inner references remapped to the copies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField], not readonly: primitives, enums, strings, engine objects and values, arrays of them.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Saved(f.FieldType))
                        l.Add(f);
            return s_Fields[type] = l.ToArray();
        }

        static bool Saved(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            // List<T> fields and plain [Serializable] classes or structs are not copied here,
            // unlike Unity, which serializes both, so such fields on the copy keep the values set
            // when the copy was constructed.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Assembly == typeof(Object).Assembly;
        }

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be cloned here: any other Object, such as a component, fails
            // this cast, whereas Unity clones the component's whole GameObject and returns the
            // copied component.
            GameObject src = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            PlayerLoop.BuildDepth++;
            try { copy = CopyTree(src, map); }
            finally { PlayerLoop.BuildDepth--; }
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component)
                    foreach (FieldInfo f in SerializedFields(p.Key.GetType())) f.SetValue(p.Value, CopyValue(f.GetValue(p.Key), map));
            copy.name = src.name + "(Clone)";
            Transform t = copy.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (parent == null || parent.m_GameObject.m_InScene)
            {
                foreach (Object o in map.Keys)
                    if (o is GameObject) ((GameObject)map[o]).m_InScene = true;
                if (parent == null) PlayerLoop.Roots.Add(copy);
                PlayerLoop.Refresh(copy);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            if (src.m_Transform.GetType() != typeof(Transform)) dst.AddComponent(src.m_Transform.GetType());
            map[src.m_Transform] = dst.m_Transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                Transform ct = CopyTree(child.m_GameObject, map).m_Transform;
                ct.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(ct);
            }
            return dst;
        }

        // References into the copied hierarchy go to their copies; arrays are copied.
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Array a = v as Array;
            if (a == null) return v;
            Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
            return na;
        }
    }
}
