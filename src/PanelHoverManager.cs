using System;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Calls onHover(name) when the gaze enters a registered object's collider and onUnhover(name) when
/// it leaves. Moving from one registered object to another unhovers the old one first.
/// </summary>
public class PanelHoverManager : SingletonMono<PanelHoverManager>
{
    private class Entry
    {
        public Action<string> onHover;
        public Action<string> onUnhover;
        public string name;
    }

    private Dictionary<GameObject, Entry> m_Panels = new Dictionary<GameObject, Entry>();
    private VREyeRaycaster m_Raycaster;
    private GameObject m_Current;       // the registered object under gaze, if any
    private bool m_HitThisFrame;

    public void RegisterPanelHoverEvent(GameObject go, Action<string> onHover, Action<string> onUnhover, string name)
    {
        m_Panels[go] = new Entry { onHover = onHover, onUnhover = onUnhover, name = name };
    }

    public void RemovePanelHoverEvent(GameObject go)
    {
        m_Panels.Remove(go);
        if (m_Current == go)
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
        if (go == m_Current)
        {
            return;
        }
        Unhover();
        Entry entry;
        if (m_Panels.TryGetValue(go, out entry))
        {
            m_Current = go;
            if (entry.onHover != null)
            {
                entry.onHover(entry.name);
            }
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
        if (m_Panels.TryGetValue(last, out entry) && entry.onUnhover != null)
        {
            entry.onUnhover(entry.name);
        }
    }
}
