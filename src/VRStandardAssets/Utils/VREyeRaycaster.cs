using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // This script should be attached to the camera. It performs a raycast that returns what the user is looking at each
    // frame. Other classes subscribe to its events.

    public class VREyeRaycaster : MonoBehaviour
    {
        public event Action<RaycastHit> OnRaycasthit;                   // This event is called every frame that the user's gaze is over a collider.

        [SerializeField] private Transform m_Camera;                    // The camera rig.
        [SerializeField] private LayerMask m_ExclusionLayers;           // Layers to exclude from the raycast.
        [SerializeField] private GalnetixReticle m_Reticle;                           // The reticle, if applicable.
        [SerializeField] private VRInput m_VrInput;                     // The VR input currently being used
        [SerializeField] private bool m_ShowDebugRay;                   // Optionally show the debug ray.
        [SerializeField] private float m_DebugRayLength = 5f;           // Debug ray length.
        [SerializeField] private float m_DebugRayDuration = 1f;         // How long the Debug ray will remain visible.
        [SerializeField] private float m_RayLength = 500f;              // How far into the scene the ray is cast.

        VRInteractiveItem m_CurrentInteractible;
        public VRInteractiveItem CurrentInteractible                    // The current interative item
        {
            get { return m_CurrentInteractible; }
        }

        VRInteractiveItem m_LastInteractible;                           // Used to store the last interactive item

        public Transform CameraTransform {                              // The transform of the camera being used
            get { return m_Camera; }
        }

        private void OnEnable()
        {
            // Paired with OnDisable so a disabled raycaster forwards no input. m_VrInput must be
            // assigned before enabling.
            m_VrInput.OnClick += HandleClick;
            m_VrInput.OnDoubleClick += HandleDoubleClick;
            m_VrInput.OnUp += HandleUp;
            m_VrInput.OnDown += HandleDown;
        }


        private void OnDisable()
        {
            m_VrInput.OnClick -= HandleClick;
            m_VrInput.OnDoubleClick -= HandleDoubleClick;
            m_VrInput.OnUp -= HandleUp;
            m_VrInput.OnDown -= HandleDown;
        }

        private void Update()
        {
            // Ray-cast every frame.
            EyeRaycast();
        }

        private void EyeRaycast()
        {
            // Show the debug ray if required
            if (m_ShowDebugRay)
            {
                Debug.DrawRay(m_Camera.position, m_Camera.forward * m_DebugRayLength, Color.blue, m_DebugRayDuration);
            }

            // Create a ray that points and the same direction the camera is facing.
            Ray ray = new Ray(m_Camera.position, m_Camera.forward);
            // ~m_ExclusionLayers casts against every layer except the excluded ones, up to
            // m_RayLength.
            RaycastHit hit;

            // Do the raycast forweards to see if we hit an interactive item
            if (Physics.Raycast(ray, out hit, m_RayLength, ~m_ExclusionLayers))
            {
                // cache a reference to the interactive item on the collider
                VRInteractiveItem interactible = hit.collider.GetComponent<VRInteractiveItem>();
                // A hit collider without a VRInteractiveItem leaves this null. Clicks then go to
                // the nothing-click path, but the reticle and OnRaycasthit still use the hit.
                m_CurrentInteractible = interactible;

                // If we hit an interactive item and it's not the same as the last interactive item, then call Out
                if (interactible != m_LastInteractible)
                {
                    // Out on the previous item always runs before Over on the new one. Unity's
                    // equality treats a destroyed item as null.
                    DeactiveLastInteractible();
                }

                // If the last interactive item is not this interactive item, then call Over on this interactive item.
                if (interactible && interactible != m_LastInteractible)
                {
                    // Runs after ReticleOut, so moving between two items leaves the circle shown.
                    ReticleOver();
                    interactible.Over();
                }

                // Cache a reference to this interactive item.
                m_LastInteractible = interactible;

                if (m_Reticle)
                {
                    m_Reticle.SetPosition(hit);
                }

                // Something was hit by the ray so call OnRaycasthit.
                if (OnRaycasthit != null)
                {
                    OnRaycasthit(hit);
                }
            }
            else
            {
                // Nothing was hit, deactive the last interactive item.
                DeactiveLastInteractible();

                // Clears the target so later clicks count as nothing-clicks.
                m_CurrentInteractible = null;

                // Position the reticle at default distance
                if (m_Reticle)
                {
                    m_Reticle.SetPosition();
                }
            }
        }

        void ReticleOver()
        {
            if (m_Reticle)
            {
                m_Reticle.Hide();
                m_Reticle.ShowCircle();
            }
        }

        void ReticleOut()
        {
            if (m_Reticle)
            {
                m_Reticle.Show();
                m_Reticle.HideCircle();
            }
        }

        void DeactiveLastInteractible()
        {
            // Clearing after Out means each item gets Out at most once per gaze.
            if (m_LastInteractible == null)
                return;
            ReticleOut();
            m_LastInteractible.Out();
            m_LastInteractible = null;
        }

        private void HandleUp()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Up();
            }

        }

        private void HandleDown()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Down();
            }
        }

        private void HandleClick()
        {
            // Clicks go to the item under gaze at the latest raycast. Up and Down have no nothing
            // fallback.
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Click();
            }
            else
            {
                m_VrInput.TriggerNothingClick();
            }

        }

        private void HandleDoubleClick()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.DoubleClick();
            }
            else
            {
                m_VrInput.TriggerNothingDoubleClick();
            }
        }
    }
}
