// Stand-in for Unity's script messages: methods found by name (any visibility, base classes too), cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // withArg: prefer the one-parameter form, else the parameterless one (and the other way round).
        static MethodInfo Find(Type type, string name, bool withArg)
        {
            MethodInfo found;
            if (s_Cache.TryGetValue((type, name, withArg), out found)) return found;
            MethodInfo other = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(Flags))
                {
                    if (mi.Name != name) continue;
                    int n = mi.GetParameters().Length;
                    if (n == (withArg ? 1 : 0)) { found = mi; break; }
                    if (n <= 1 && other == null) other = mi;
                }
            found = found ?? other;
            s_Cache[(type, name, withArg)] = found;
            return found;
        }

        internal static bool TryCall(MonoBehaviour m, string name, object arg, bool withArg, out object result)
        {
            result = null;
            MethodInfo mi = Find(m.GetType(), name, withArg);
            if (mi == null) return false;
            ParameterInfo[] ps = mi.GetParameters();
            try { result = mi.Invoke(m, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) }); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
            return true;
        }

        // A message's argument as its parameter takes it: Android's strings become bools or numbers.
        static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg)) return arg;
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // Engine-called messages; an IEnumerator result (e.g. IEnumerator Start) runs as a coroutine.
        internal static void Lifecycle(MonoBehaviour m, string name)
        {
            object r;
            if (TryCall(m, name, null, false, out r) && r is IEnumerator && m.m_GameObject.activeInHierarchy)
                m.StartCoroutine((IEnumerator)r);
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                object r;
                if (m != null && !m.m_Destroyed && TryCall(m, name, arg, true, out r)) any = true;
            }
            return any;
        }
    }
}
