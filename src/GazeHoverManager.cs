using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Follows VREyeRaycaster's hits over registered objects: Hover every frame the gaze is on one,
/// Unhover once when it leaves. Moving from one registered object to another unhovers the old one first.
/// </summary>
public abstract class GazeHoverManager<T> : SingletonMono<T> where T : MonoBehaviour
{
    private VREyeRaycaster m_Raycaster;
    private GameObject m_Current;       // the registered object under gaze, if any
    private bool m_HitThisFrame;

    protected abstract bool IsRegistered(GameObject go);
    protected abstract void Hover(GameObject go, RaycastHit hit, bool entered);
    protected abstract void Unhover(GameObject go);

    protected void Forget(GameObject go)
    {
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
            if (IsRegistered(go))
            {
                m_Current = go;
            }
        }
        if (go == m_Current)
        {
            Hover(go, hit, entered);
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
        GameObject last = m_Current;
        m_Current = null;
        Unhover(last);
    }
}
