// Stand-in for UnityEngine.RectTransform: a Transform with a size (sizeDelta, set by views).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Rect rect { get { return new Rect { width = m_SizeDelta.x }; } }
    }
}
