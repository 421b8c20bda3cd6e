// Stand-in for UnityEngine.MeshFilter: mesh is an own copy of the asset, made on first read.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        bool m_Instanced;

        public Mesh mesh
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Mesh = m_Mesh == null ? new Mesh() : m_Mesh.Copy();
                    m_Instanced = true;
                }
                return m_Mesh;
            }
        }
    }
}
