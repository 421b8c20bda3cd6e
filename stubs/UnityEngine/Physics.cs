// Stand-in for UnityEngine.Physics: the headset's gaze; a ray hits the collider Host.Aim names (distance and layers are not checked).
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(out hitInfo); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Cast(out hitInfo); }

        // A default quad spans -0.5..0.5 in x and y: the uv picks the point on it.
        static bool Cast(out RaycastHit hit)
        {
            hit = new RaycastHit();
            Collider c = Host.s_AimCollider;
            if (c == null || !c.enabled || !c.gameObject.m_InScene || !c.gameObject.activeInHierarchy) return false;
            Vector2 uv = Host.s_AimUV;
            hit.collider = c;
            hit.textureCoord = uv;
            hit.point = c.transform.TransformPoint(new Vector3(uv.x - 0.5f, uv.y - 0.5f, 0f));
            return true;
        }
    }
}
