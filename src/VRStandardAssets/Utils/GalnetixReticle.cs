using UnityEngine;

namespace VRStandardAssets.Utils
{
    // The gaze mark: a dot, and a ring shown over gazable items. It sits where the gaze lands,
    // grows with the distance so it keeps its apparent size, and faces the head.
    public class GalnetixReticle : MonoBehaviour
    {
        public GameObject Dot;
        public GameObject Circle;
        public float DefaultDistance = 5f;      // Used when the gaze hits nothing.

        private Vector3 baseScale;

        private void Awake()
        {
            baseScale = transform.localScale;
        }

        public void Show()
        {
            Dot.SetActive(true);
        }

        public void Hide()
        {
            Dot.SetActive(false);
        }

        public void ShowCircle()
        {
            Circle.SetActive(true);
        }

        public void HideCircle()
        {
            Circle.SetActive(false);
        }

        public void SetPosition()
        {
            Transform head = PlatformManager.instance.getTrackingCameraTransform();
            Place(head, head.position + head.forward * DefaultDistance);
        }

        public void SetPosition(RaycastHit hit)
        {
            Place(PlatformManager.instance.getTrackingCameraTransform(), hit.point);
        }

        private void Place(Transform head, Vector3 point)
        {
            transform.position = point;
            transform.localScale = baseScale * Vector3.Distance(head.position, point);
            transform.rotation = head.rotation;
        }
    }
}
