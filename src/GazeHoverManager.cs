using System;
using System.Collections.Generic;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Follows VREyeRaycaster's hits over registered objects: hover(hit, entered) every frame the gaze is
/// on one, unhover once when it leaves. Moving from one registered object to another unhovers the old one first.
/// </summary>
public abstract class GazeHoverManager<T> : SingletonMono<T> where T : MonoBehaviour
{
    private class Entry
    {
        public Action<RaycastHit, bool> hover;
        public Action unhover;
    }

    private Dictionary<GameObject, Entry> m_Entries = new Dictionary<GameObject, Entry>();
    private VREyeRaycaster m_Raycaster;
    private GameObject m_Current;       // the registered object under gaze, if any
    private bool m_HitThisFrame;

    protected void Register(GameObject go, Action<RaycastHit, bool> hover, Action unhover)
    {
        m_Entries[go] = new Entry { hover = hover, unhover = unhover };
    }

    protected void Remove(GameObject go)
    {
        m_Entries.Remove(go);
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
        bool entered = go != m_Current;
        if (entered)
        {
            Leave();
            if (m_Entries.ContainsKey(go))
            {
                m_Current = go;
            }
        }
        if (go == m_Current)
        {
            m_Entries[go].hover(hit, entered);
        }
    }

    void LateUpdate()
    {
        // No hit this frame: the gaze left every collider.
        if (!m_HitThisFrame)
        {
            Leave();
        }
        m_HitThisFrame = false;
    }

    private void Leave()
    {
        if (m_Current == null)
        {
            return;
        }
        Entry entry = m_Entries[m_Current];
        m_Current = null;
        if (entry.unhover != null)
        {
            entry.unhover();
        }
    }
}
