// Stand-in for UnityEngine.Texture: a size, no pixels on the GPU.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
