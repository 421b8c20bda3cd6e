/*
 * Finds the scene's VRInput once it exists and relays its swipe, long-swipe, cancel and empty-tap
 * events as this singleton's own events. Each short swipe maps to one direction event. Each
 * long-swipe action maps either to a direction event that carries the slide state or to a plain
 * event. Handlers are attached when VRInput is found and removed when this object is destroyed.
 */
using System;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// Turns the scene's VRInput events into the app's input events. VRInput lives in the Screens view,
/// which GalnetixApp instantiates after subscribing here, so it is found lazily.
/// </summary>
public class GalnetixInputManager : SingletonMono<GalnetixInputManager>
{
    public event Action OnBack;
    public event Action OnSingleTapAndNothingClick;
    public event Action OnDoubleTapAndNothingClick;
    public event Action OnLeft;
    public event Action OnRight;
    public event Action OnUp;
    public event Action OnDown;
    public event Action<VRInput.SLIDESTATE> OnLongLeft;
    public event Action<VRInput.SLIDESTATE> OnLongRight;
    public event Action<VRInput.SLIDESTATE> OnLongUp;
    public event Action<VRInput.SLIDESTATE> OnLongDown;
    public event Action OnLRCancel;
    public event Action OnUDCancel;
    public event Action OnLongReady;
    public event Action OnReCenter;

    private VRInput m_VrInput;

    void Update()
    {
        // Also picks up a new VRInput if the old one was destroyed.
        if (m_VrInput == null)
        {
            // FindObjectOfType runs on every frame until a VRInput exists, then stops until the
            // field reads null again.
            m_VrInput = FindObjectOfType<VRInput>();
            if (m_VrInput != null)
            {
                m_VrInput.OnSwipe += HandleSwipe;
                m_VrInput.OnLongSwipe += HandleLongSwipe;
                m_VrInput.OnCancel += HandleCancel;
                m_VrInput.OnNothingClick += HandleNothingClick;
                m_VrInput.OnNothingDoubleClick += HandleNothingDoubleClick;
            }
        }
    }

    void OnDestroy()
    {
        if (m_VrInput != null)
        {
            // Detaching keeps a VRInput that outlives this manager from calling these handlers
            // after it is destroyed.
            m_VrInput.OnSwipe -= HandleSwipe;
            m_VrInput.OnLongSwipe -= HandleLongSwipe;
            m_VrInput.OnCancel -= HandleCancel;
            m_VrInput.OnNothingClick -= HandleNothingClick;
            m_VrInput.OnNothingDoubleClick -= HandleNothingDoubleClick;
        }
    }

    private void HandleSwipe(VRInput.SwipeDirection dir)
    {
        // VRInput raises NONE every frame; it is dropped here.
        Action a = null;
        // The event is copied to a local before the null check, so the delegate invoked is the one
        // that was checked.
        switch (dir)
        {
            case VRInput.SwipeDirection.UP: a = OnUp; break;
            case VRInput.SwipeDirection.DOWN: a = OnDown; break;
            case VRInput.SwipeDirection.LEFT: a = OnLeft; break;
            case VRInput.SwipeDirection.RIGHT: a = OnRight; break;
        }
        if (a != null)
        {
            a();
        }
    }

    private void HandleLongSwipe(VRInput.LongSwipeAction action, VRInput.SLIDESTATE state)
    {
        Action<VRInput.SLIDESTATE> slide = null;
        Action a = null;
        // Each listed action sets exactly one of slide or a. Directional actions pass the slide
        // state through; the cancel, ready and long-click actions carry none; any other action
        // does nothing.
        switch (action)
        {
            case VRInput.LongSwipeAction.LONG_SWIPE_UP: slide = OnLongUp; break;
            case VRInput.LongSwipeAction.LONG_SWIPE_DOWN: slide = OnLongDown; break;
            case VRInput.LongSwipeAction.LONG_SWIPE_LEFT: slide = OnLongLeft; break;
            case VRInput.LongSwipeAction.LONG_SWIPE_RIGHT: slide = OnLongRight; break;
            case VRInput.LongSwipeAction.LONG_LF_CANCEL: a = OnLRCancel; break;
            case VRInput.LongSwipeAction.LONG_UD_CANCEL: a = OnUDCancel; break;
            case VRInput.LongSwipeAction.CHECK_READY: a = OnLongReady; break;
            case VRInput.LongSwipeAction.LONG_CLICK: a = OnReCenter; break;
        }
        if (slide != null)
        {
            slide(state);
        }
        if (a != null)
        {
            a();
        }
    }

    /// <summary>
    /// Cancel from VRInput becomes the app's back action.
    /// </summary>
    private void HandleCancel()
    {
        if (OnBack != null)
        {
            OnBack();
        }
    }

    private void HandleNothingClick()
    {
        if (OnSingleTapAndNothingClick != null)
        {
            OnSingleTapAndNothingClick();
        }
    }

    private void HandleNothingDoubleClick()
    {
        if (OnDoubleTapAndNothingClick != null)
        {
            OnDoubleTapAndNothingClick();
        }
    }
}
