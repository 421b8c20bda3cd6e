// Stand-in for UnityEngine.TextMesh (3D text).
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }
}
