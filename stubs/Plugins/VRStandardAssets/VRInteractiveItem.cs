// Stand-in for the VR sample assets' VRInteractiveItem: a gaze target that raises events when the raycaster calls it.
using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;
        public event Action OnOut;
        public event Action OnClick;

        public bool IsOver { get; private set; }

        public void Over()
        {
            IsOver = true;
            if (OnOver != null) OnOver();
        }

        public void Out()
        {
            IsOver = false;
            if (OnOut != null) OnOut();
        }

        public void Click()
        {
            if (OnClick != null) OnClick();
        }

        // The raycaster passes these on too; nothing listens to them here.
        public void DoubleClick() { }
        public void Up() { }
        public void Down() { }
    }
}
