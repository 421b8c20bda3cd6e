using UnityEngine;
using VRStandardAssets.Utils;
using WelriRex;

/// <summary>
/// The app's face of the headset platform: the tracked camera, recenter, pause and quit.
/// </summary>
public class PlatformManager
{
    public static readonly PlatformManager instance = new PlatformManager();

    private VREyeRaycaster m_Raycaster;

    /// <summary>
    /// The head-tracked camera: the one the gaze raycaster casts from, else the main camera.
    /// </summary>
    public Transform getTrackingCameraTransform()
    {
        if (m_Raycaster == null)
        {
            m_Raycaster = Object.FindObjectOfType<VREyeRaycaster>();
        }
        if (m_Raycaster != null && m_Raycaster.CameraTransform != null)
        {
            return m_Raycaster.CameraTransform;
        }
        Camera cam = Camera.main;
        return cam != null ? cam.transform : null;
    }

    public void Recenter()
    {
        GvrViewer.Instance.Recenter();
    }

    /// <summary>
    /// Going to the background pauses a playing video (VideoControlPanelMediator listens). Coming
    /// back sends nothing: the user resumes from the controls.
    /// </summary>
    public void PauseApplication(bool pause)
    {
        if (pause)
        {
            ApplicationFacade.Instance.SendNotification(GalnetixNote.APPLICATION_PAUSE);
        }
    }

    public void QuitApp()
    {
        Application.Quit();
    }
}
