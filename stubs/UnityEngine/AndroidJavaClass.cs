// Stand-in for UnityEngine.AndroidJavaClass: the "Java class" is a .NET type of that full name (the Android stand-ins live in assembly Plugins).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly Type m_Type;

        public AndroidJavaClass(string className)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if ((m_Type = a.GetType(className)) != null) return;
            m_Type = Type.GetType(className + ", Plugins");
            if (m_Type == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        object Invoke(string name, object[] args)
        {
            args = args ?? new object[0];
            foreach (MethodInfo mi in m_Type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                if (mi.Name == name && mi.GetParameters().Length == args.Length)
                {
                    try { return mi.Invoke(null, args); }
                    catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.ToString()); }
                }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_Type.FullName + "." + name);
        }

        public void Dispose() { }
    }
}
