// Stand-in for UnityEngine.UI.Text: the string, font, size and style (widths come from Font).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        static Font s_DefaultFont;

        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle = FontStyle.Normal;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font
        {
            get { return m_Font ?? (m_Font = s_DefaultFont ?? (s_DefaultFont = new Font { name = "Arial" })); }
            set { m_Font = value; }
        }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
    }
}
