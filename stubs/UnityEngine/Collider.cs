// Stand-in for UnityEngine.Collider: what the gaze ray can hit (see Host.Aim).
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
}
