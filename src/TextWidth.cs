using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pixel width of a string in a Text's font, size and style.
/// </summary>
public static class TextWidth
{
	public static int CalculateLengthOfText(string msg, Text text)
	{
		if (string.IsNullOrEmpty(msg))
			return 0;
		Font font = text.font;
		font.RequestCharactersInTexture(msg, text.fontSize, text.fontStyle);
		int width = 0;
		CharacterInfo info;
		foreach (char c in msg)
		{
			if (font.GetCharacterInfo(c, out info, text.fontSize, text.fontStyle))
				width += info.advance;
		}
		return width;
	}
}
