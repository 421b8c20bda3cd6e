// Stand-in for UnityEngine.Ray (Physics.Raycast does not follow it: see Host.Aim).
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; }

        public Vector3 origin { get; }
    }
}
