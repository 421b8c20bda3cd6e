using System;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Reports where the gaze is on a registered slider: onHover(percent 0..1 from left to right)
/// every frame the gaze is on its collider, onUnhover once when the gaze leaves it.
/// </summary>
public class SliderHoverManager : SingletonMono<SliderHoverManager>
{
    private class Entry
    {
        public Action<float> onHover;
        public Action onUnhover;
    }

    private Dictionary<GameObject, Entry> m_Sliders = new Dictionary<GameObject, Entry>();
    private VREyeRaycaster m_Raycaster;
    private GameObject m_Current;       // the registered slider under gaze, if any
    private bool m_HitThisFrame;

    public void RegisterSliderHoverEvent(GameObject slider, Action<float> onHover, Action onUnhover)
    {
        m_Sliders[slider] = new Entry { onHover = onHover, onUnhover = onUnhover };
    }

    public void RemoveSliderHoverEvent(GameObject slider)
    {
        m_Sliders.Remove(slider);
        if (m_Current == slider)
        {
            m_Current = null;
        }
    }

    void Update()
    {
        // The raycaster lives in the Screens view, which appears after this manager.
        if (m_Raycaster == null)
        {
            m_Raycaster = FindObjectOfType<VREyeRaycaster>();
            if (m_Raycaster != null)
            {
                m_Raycaster.OnRaycasthit += HandleHit;
            }
        }
    }

    private void HandleHit(RaycastHit hit)
    {
        m_HitThisFrame = true;
        GameObject go = hit.collider.gameObject;
        Entry entry;
        m_Sliders.TryGetValue(go, out entry);
        if (go != m_Current)
        {
            Unhover();
            if (entry != null)
            {
                m_Current = go;
            }
        }
        if (entry != null && entry.onHover != null)
        {
            // u runs left to right across the slider's quad.
            entry.onHover(Mathf.Clamp01(hit.textureCoord.x));
        }
    }

    void LateUpdate()
    {
        // No hit this frame: the gaze left every collider.
        if (!m_HitThisFrame)
        {
            Unhover();
        }
        m_HitThisFrame = false;
    }

    private void Unhover()
    {
        if (m_Current == null)
        {
            return;
        }
        Entry entry;
        GameObject last = m_Current;
        m_Current = null;
        if (m_Sliders.TryGetValue(last, out entry) && entry.onUnhover != null)
        {
            entry.onUnhover();
        }
    }
}
