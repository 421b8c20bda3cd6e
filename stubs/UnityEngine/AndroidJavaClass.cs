// Stand-in for UnityEngine.AndroidJavaClass: the "Java class" is a .NET type of that full name in assembly Plugins, where the Android stand-ins live.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly Type m_Type;

        public AndroidJavaClass(string className) { m_Type = Type.GetType(className + ", Plugins", true); }

        public T CallStatic<T>(string methodName, params object[] args) { return (T)m_Type.GetMethod(methodName).Invoke(null, args); }
    }
}
