// Stand-in for UnityEngine.Font: glyph advances estimated from the size (CJK and other wide characters a full size, ASCII half).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { advance = ch < 0x80 ? Mathf.RoundToInt(size * 0.5f) : size };
            return true;
        }
    }
}
