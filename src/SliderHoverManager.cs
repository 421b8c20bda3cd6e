using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports where the gaze is on a registered slider: onHover(percent 0..1 from left to right)
/// every frame the gaze is on its collider, onUnhover once when the gaze leaves it.
/// </summary>
public class SliderHoverManager : GazeHoverManager<SliderHoverManager>
{
    private class Entry
    {
        public Action<float> onHover;
        public Action onUnhover;
    }

    private Dictionary<GameObject, Entry> m_Sliders = new Dictionary<GameObject, Entry>();

    public void RegisterSliderHoverEvent(GameObject slider, Action<float> onHover, Action onUnhover)
    {
        m_Sliders[slider] = new Entry { onHover = onHover, onUnhover = onUnhover };
    }

    public void RemoveSliderHoverEvent(GameObject slider)
    {
        m_Sliders.Remove(slider);
        Forget(slider);
    }

    protected override bool IsRegistered(GameObject go)
    {
        return m_Sliders.ContainsKey(go);
    }

    protected override void Hover(GameObject go, RaycastHit hit, bool entered)
    {
        Entry entry = m_Sliders[go];
        if (entry.onHover != null)
        {
            // u runs left to right across the slider's quad.
            entry.onHover(Mathf.Clamp01(hit.textureCoord.x));
        }
    }

    protected override void Unhover(GameObject go)
    {
        Entry entry;
        if (m_Sliders.TryGetValue(go, out entry) && entry.onUnhover != null)
        {
            entry.onUnhover();
        }
    }
}
