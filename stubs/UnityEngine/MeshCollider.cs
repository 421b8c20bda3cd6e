// Stand-in for UnityEngine.MeshCollider.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
    }
}
