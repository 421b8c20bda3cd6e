using UnityEngine;
using VRStandardAssets.Utils;

namespace YTapping
{
    /// <summary>
    /// One key of the VR keyboard. A click (gaze plus tap) types its character into the active
    /// YTextInput, deletes the last character (Backspace) or raises YKeyManager.OnKeyFunction.
    /// </summary>
    public class YKey : MonoBehaviour
    {
        public enum KeyType
        {
            Character,
            Backspace,
            Function,
        }

        public KeyType type;
        public string character;

        void Awake()
        {
            GetComponent<VRInteractiveItem>().OnClick += Press;
        }

        public bool IsChar(char c)
        {
            return type == KeyType.Character && character.Length == 1 && character[0] == c;
        }

        private void Press()
        {
            YKeyManager manager = YKeyManager.Instance;
            if (type == KeyType.Function)
            {
                manager.KeyFunction();
            }
            else if (manager.activeInput != null)
            {
                if (type == KeyType.Backspace)
                {
                    manager.activeInput.Backspace();
                }
                else
                {
                    manager.activeInput.Type(character);
                }
            }
        }
    }
}
