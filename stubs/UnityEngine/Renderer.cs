// Stand-in for UnityEngine.Renderer: holds its material (a copy is made on the first .material read, as the engine does).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        bool m_Instanced;

        public Material sharedMaterial
        {
            get { return m_Material ?? (m_Material = new Material((Shader)null) { name = "Default-Material" }); }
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
