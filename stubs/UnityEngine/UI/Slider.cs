// Stand-in for UnityEngine.UI.Slider: the value, kept within 0..1.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : UIBehaviour
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = float.IsNaN(value) ? 0f : Mathf.Clamp01(value); }
        }
    }
}
