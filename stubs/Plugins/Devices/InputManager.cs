// Stand-in for the Xiaomi VR SDK's InputManager (named by VRInput's unused Xiaomi path): no controller, so no input.
using UnityEngine;

public static class InputManager
{
    public static readonly State ControllerState = new State();

    public static bool HmdButtonUp
    {
        get { return false; }
    }

    public class State
    {
        public bool TouchDown { get { return false; } }
        public bool IsTouching { get { return false; } }
        public bool TouchUp { get { return false; } }
        public bool ClickButtonUp { get { return false; } }
        public Vector2 TouchPosition { get { return Vector2.zero; } }
    }
}
