/*
 * Drives gaze feedback on a VRInteractiveItem on the same object: OnOver starts progress from 0,
 * Update advances it by frame time over LoadingTime and tints the Image, and OnOut restores the
 * colour saved on entry and stops progress. The Image is optional, but the VRInteractiveItem is
 * needed, since Awake subscribes to it.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace YKActionType
{
    /// <summary>
    /// Gaze "loading" on a key: while gazed, its Image fills toward the loading type's colour over
    /// LoadingTime. In gaze-control mode (no touchpad) a full load clicks the key.
    /// </summary>
    public class OnGazeType : MonoBehaviour
    {
        public enum LoadingType
        {
            LoadingWhite,
            LoadingBlue,
        }

        private const float LoadingTime = 1.5f;

        private LoadingType m_Type;
        private VRInteractiveItem m_Item;
        private Image m_Image;
        private Color m_NormalColor;
        private float m_Progress = -1f;     // below 0 while not gazed

        public void SetLoadingType(LoadingType type)
        {
            m_Type = type;
        }

        void Awake()
        {
            m_Item = GetComponent<VRInteractiveItem>();
            m_Image = GetComponent<Image>();
            m_Item.OnOver += HandleOver;
            m_Item.OnOut += HandleOut;
        }

        void OnDestroy()
        {
            if (m_Item != null)
            {
                m_Item.OnOver -= HandleOver;
                m_Item.OnOut -= HandleOut;
            }
        }

        void Update()
        {
            if (m_Progress < 0f)
            {
                return;
            }
            // Capped at 1: after 0.75 s the image is halfway between the saved colour and the
            // loading colour, and from 1.5 s it stays fully tinted.
            m_Progress = Mathf.Min(1f, m_Progress + Time.deltaTime / LoadingTime);
            if (m_Image != null)
            {
                Color loading = m_Type == LoadingType.LoadingBlue ? new Color(0.2f, 0.6f, 1f, 1f) : Color.white;
                m_Image.color = Color.Lerp(m_NormalColor, loading, m_Progress);
            }
            if (m_Progress >= 1f && GlobalConfig.VRMode_GazeControl)
            {
                // HandleOut runs before Click so progress resets and the colour is restored first,
                // and the key doesn't click again on the next frame.
                HandleOut();
                m_Item.Click();
            }
        }

        private void HandleOver()
        {
            if (m_Image != null)
            {
                // The colour at gaze entry is what HandleOut restores, so it is saved before any
                // tint is applied.
                m_NormalColor = m_Image.color;
            }
            m_Progress = 0f;
        }

        private void HandleOut()
        {
            if (m_Progress >= 0f && m_Image != null)
            {
                m_Image.color = m_NormalColor;
            }
            m_Progress = -1f;
        }
    }
}
