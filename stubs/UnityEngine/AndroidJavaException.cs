// Stand-in for UnityEngine.AndroidJavaException: a failed call into the "Java" side.
using System;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
