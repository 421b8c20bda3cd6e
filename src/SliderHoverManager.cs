using System;
using UnityEngine;

/// <summary>
/// Reports where the gaze is on a registered slider: onHover(percent 0..1 from left to right)
/// every frame the gaze is on its collider, onUnhover once when the gaze leaves it.
/// </summary>
public class SliderHoverManager : GazeHoverManager<SliderHoverManager>
{
    public void RegisterSliderHoverEvent(GameObject slider, Action<float> onHover, Action onUnhover)
    {
        // u runs left to right across the slider's quad.
        Register(slider, (hit, entered) => { if (onHover != null) onHover(Mathf.Clamp01(hit.textureCoord.x)); }, onUnhover);
    }

    public void RemoveSliderHoverEvent(GameObject slider)
    {
        Remove(slider);
    }
}
