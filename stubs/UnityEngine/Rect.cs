// Stand-in for UnityEngine.Rect (the width is what the scripts read).
namespace UnityEngine
{
    public struct Rect
    {
        public float width;
    }
}
