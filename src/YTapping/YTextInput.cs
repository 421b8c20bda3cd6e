using UnityEngine;
using UnityEngine.UI;

namespace YTapping
{
    /// <summary>
    /// A text field typed into with the VR keyboard. One field at a time is active (ActiveInput);
    /// its text shows in the child Text "Label", as '*' when password is set.
    /// </summary>
    public class YTextInput : MonoBehaviour
    {
        public Text Label;
        public bool password;

        public bool isActivating { get; private set; }
        public string text { get; private set; } = "";

        public void ActiveInput()
        {
            YKeyManager manager = YKeyManager.Instance;
            if (manager.activeInput != null && manager.activeInput != this)
            {
                manager.activeInput.isActivating = false;
            }
            manager.activeInput = this;
            isActivating = true;
        }

        public void ResetStatus()
        {
            SetText("");
        }

        internal void Type(string s)
        {
            SetText(text + s);
        }

        internal void Backspace()
        {
            if (text.Length > 0)
            {
                SetText(text.Substring(0, text.Length - 1));
            }
        }

        private void SetText(string s)
        {
            text = s;
            if (Label != null)
            {
                Label.text = password ? new string('*', s.Length) : s;
            }
        }
    }
}
