using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls onHover(name) when the gaze enters a registered object's collider and onUnhover(name) when
/// it leaves.
/// </summary>
public class PanelHoverManager : GazeHoverManager<PanelHoverManager>
{
    private class Entry
    {
        public Action<string> onHover;
        public Action<string> onUnhover;
        public string name;
    }

    private Dictionary<GameObject, Entry> m_Panels = new Dictionary<GameObject, Entry>();

    public void RegisterPanelHoverEvent(GameObject go, Action<string> onHover, Action<string> onUnhover, string name)
    {
        m_Panels[go] = new Entry { onHover = onHover, onUnhover = onUnhover, name = name };
    }

    public void RemovePanelHoverEvent(GameObject go)
    {
        m_Panels.Remove(go);
        Forget(go);
    }

    protected override bool IsRegistered(GameObject go)
    {
        return m_Panels.ContainsKey(go);
    }

    protected override void Hover(GameObject go, RaycastHit hit, bool entered)
    {
        Entry entry = m_Panels[go];
        if (entered && entry.onHover != null)
        {
            entry.onHover(entry.name);
        }
    }

    protected override void Unhover(GameObject go)
    {
        Entry entry;
        if (m_Panels.TryGetValue(go, out entry) && entry.onUnhover != null)
        {
            entry.onUnhover(entry.name);
        }
    }
}
