// Stand-in for UnityEngine.UI.Text: the string and size; every text has the one default font and style (widths come from Font).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        static readonly Font s_DefaultFont = new Font();

        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get { return s_DefaultFont; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return FontStyle.Normal; } }
    }
}
