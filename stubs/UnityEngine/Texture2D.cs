// Stand-in for UnityEngine.Texture2D: size from the image header, pixels kept once written.
namespace UnityEngine
{
    /// <summary>
    /// Out-of-range or unwritten pixels give white in this stub, unlike Unity, which clamps or
    /// repeats coordinates by wrap mode.
    /// </summary>
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        static Texture2D s_Black;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public static Texture2D blackTexture
        {
            get
            {
                if (s_Black == null)
                {
                    s_Black = new Texture2D(4, 4);
                    s_Black.name = "BlackTexture";
                    s_Black.m_Pixels = new Color[16];
                    for (int i = 0; i < 16; i++) s_Black.m_Pixels[i] = Color.black;
                }
                return s_Black;
            }
        }

        // Reads the PNG IHDR size; other data leaves the texture as it was and returns false.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G'
                || data[12] != (byte)'I' || data[13] != (byte)'H' || data[14] != (byte)'D' || data[15] != (byte)'R')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            m_Pixels = null;
            return true;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            if (m_Pixels == null)
            {
                m_Pixels = new Color[width * height];
                for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
            }
            m_Pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Pixels == null || x < 0 || y < 0 || x >= width || y >= height) return Color.white;
            return m_Pixels[y * width + x];
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }
}
