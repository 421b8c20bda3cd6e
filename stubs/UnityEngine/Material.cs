// Stand-in for UnityEngine.Material: keeps the property values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        /// <summary>
        /// The shader is ignored here; Unity builds the material from it.
        /// </summary>
        public Material(Shader shader) { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get { Texture t; m_Textures.TryGetValue("_MainTex", out t); return t; } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { float f; return m_Floats.TryGetValue(name, out f) ? f : 0f; }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }

        /// <summary>
        /// Always true and activates nothing; Unity can return false, meaning nothing should be
        /// drawn with that pass.
        /// </summary>
        public bool SetPass(int pass) { return true; }
    }
}
