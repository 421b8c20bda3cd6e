// Stand-in for UnityEngine.Renderer: holds its material (a copy is made on the first .material read, as the engine does).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool m_Instanced;

        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Material ?? (m_Material = new Material((Shader)null) { name = "Default-Material" }); }
            set { m_Material = value; m_Instanced = false; }
        }

        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    Material m = new Material(sharedMaterial);
                    m.name = sharedMaterial.name + " (Instance)";
                    m_Material = m;
                    m_Instanced = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_Instanced = true; }
        }
    }
}
