// Stand-in for UnityEngine.LayerMask: views set no layers, so every mask is empty.
namespace UnityEngine
{
    public struct LayerMask
    {
        public static implicit operator int(LayerMask mask) { return 0; }
    }
}
