// Stand-in for UnityEngine.Resources: views are Resources/<path>.prefab beside the app (plain text, see PrefabParser); other art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // Views (GameObjects) come from their file, or null when it is missing.
        public static Object Load(string path, Type type)
        {
            bool view = type == typeof(Object) || type == typeof(GameObject);
            string key = view ? path : path + "|" + type.FullName;
            Object o;
            if (!s_Cache.TryGetValue(key, out o))
            {
                if (view)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
                    o = File.Exists(file) ? PrefabParser.Parse(File.ReadAllText(file), path) : null;
                }
                else
                {
                    o = type == typeof(Material) ? new Material((Shader)null) : (Object)Activator.CreateInstance(type);
                    o.name = Path.GetFileName(path);
                }
                s_Cache[key] = o;
            }
            return o;
        }
    }
}
