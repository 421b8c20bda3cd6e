// Stand-in for UnityEngine.Shader: a name only, nothing renders.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        Shader(string name) { this.name = name; }

        public static Shader Find(string name) { return new Shader(name); }
    }
}
