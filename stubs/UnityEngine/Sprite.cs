// Stand-in for UnityEngine.Sprite (only passed around; art is a placeholder).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
