// Stand-in for UnityEngine.RaycastHit: what Physics.Raycast reports.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        /// <summary>
        /// The stub sets this for any collider, unlike Unity, which fills it only for MeshCollider
        /// hits.
        /// </summary>
        public Vector2 textureCoord { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
}
