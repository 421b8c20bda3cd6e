// Stand-in for UnityEngine.Texture: a size, no pixels on the GPU.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
