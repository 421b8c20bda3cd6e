// Stand-in for UnityEngine.CharacterInfo (a glyph's metrics as Font gives them).
namespace UnityEngine
{
    public struct CharacterInfo
    {
        public int advance;
    }
}
