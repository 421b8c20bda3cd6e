using UnityEngine;

namespace YTapping
{
    /// <summary>
    /// The VR keyboard: a panel of YKey objects, shown while a form takes text.
    /// </summary>
    public class YKeyboard : MonoBehaviour
    {
        /// <summary>
        /// Shows the keyboard where it stands; LoginPanel, the one caller, gives no target.
        /// </summary>
        public void Show(Transform target)
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
