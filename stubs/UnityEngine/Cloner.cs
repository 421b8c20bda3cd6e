// Stand-in for Unity's Instantiate: deep copy of a hierarchy, serialized fields copied, inner references remapped to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Public or [SerializeField], not static, readonly, [NonSerialized] or a delegate, of a type Unity saves.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Saved(f.FieldType))
                        l.Add(f);
            return s_Fields[type] = l.ToArray();
        }

        static bool Saved(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Saved(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Saved(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.Assembly == typeof(Object).Assembly && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
            if (src == null)
            {
                Object asset = original.CloneAsset();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            PlayerLoop.BuildDepth++;
            try { copy = CopyTree(src, map); }
            finally { PlayerLoop.BuildDepth--; }
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component) CopyFields(p.Key, p.Value, map, 0);
            copy.name = src.name + "(Clone)";
            Transform t = copy.m_Transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldSpace && !position.HasValue) { t.position = src.m_Transform.position; t.rotation = src.m_Transform.rotation; }
            }
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (parent == null || parent.m_GameObject.m_InScene)
            {
                foreach (Object o in map.Keys)
                    if (o is GameObject) ((GameObject)map[o]).m_InScene = true;
                if (parent == null) PlayerLoop.Roots.Add(copy);
                PlayerLoop.Refresh(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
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

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Array a = v as Array;
            if (a != null)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            IList list = v as IList;
            if (list != null)
            {
                IList nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            if (v.GetType().IsValueType) return v;
            if (depth >= 10) return null;
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
