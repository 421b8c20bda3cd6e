using UnityEngine;

namespace YTapping
{
    /// <summary>
    /// The VR keyboard: a panel of YKey objects, shown while a form takes text.
    /// </summary>
    public class YKeyboard : MonoBehaviour
    {
        /// <summary>
        /// Shows the keyboard; with a target it takes the target's place, else it keeps its own.
        /// </summary>
        public void Show(Transform target)
        {
            if (target != null)
            {
                transform.position = target.position;
                transform.rotation = target.rotation;
            }
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
