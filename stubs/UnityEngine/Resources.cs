// Stand-in for UnityEngine.Resources: views are Host.ResourcesPath/<path>.prefab (plain text, see PrefabParser); other art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // GameObjects (and components of a view's root) come from the view file, or null when it is missing.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            bool view = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string key = view ? path : path + "|" + type.FullName;
            Object o;
            if (!s_Cache.TryGetValue(key, out o))
            {
                if (view)
                {
                    string file = Path.Combine(Host.ResourcesPath, path + ".prefab");
                    o = File.Exists(file) ? PrefabParser.Parse(File.ReadAllText(file), path) : null;
                }
                else
                {
                    o = Placeholder(type);
                    o.name = Path.GetFileName(path);
                }
                s_Cache[key] = o;
            }
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return o;
        }

        // A blank asset: the parameterless constructor, else the shortest other than a copy constructor (ints 2, the rest default).
        internal static Object Placeholder(Type type)
        {
            ConstructorInfo best = null;
            foreach (ConstructorInfo c in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Array.Exists(c.GetParameters(), p => p.ParameterType == type)) continue;
                else if (best == null || c.GetParameters().Length < best.GetParameters().Length) best = c;
            ParameterInfo[] ps = best.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = ps[i].ParameterType == typeof(int) ? 2 : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            return (Object)best.Invoke(args);
        }
    }
}
