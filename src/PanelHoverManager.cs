using System;
using UnityEngine;

/// <summary>
/// Calls onHover(name) when the gaze enters a registered object's collider and onUnhover(name) when
/// it leaves.
/// </summary>
public class PanelHoverManager : GazeHoverManager<PanelHoverManager>
{
    public void RegisterPanelHoverEvent(GameObject go, Action<string> onHover, Action<string> onUnhover, string name)
    {
        Register(go,
            (hit, entered) => { if (entered && onHover != null) onHover(name); },
            () => { if (onUnhover != null) onUnhover(name); });
    }

    public void RemovePanelHoverEvent(GameObject go)
    {
        Remove(go);
    }
}
