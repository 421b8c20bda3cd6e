/*
 * Guards video playback against use of the carrier data network. It shows a prompt panel and
 * pauses the video until the user chooses to go home or continue. Start subscribes to
 * GalnetixNetworkManager's callbacks, and Activate and Deactivate turn monitoring on and off, so
 * they depend on Start having run. allowUseDataNetwork records the user's consent, and Activate
 * and Deactivate both clear it. Playback commands go out as notifications through
 * ApplicationFacade.
 */
using UnityEngine;

using GalnetixPlayer;
using WelriRex;
using VRStandardAssets.Utils;

public class GalnetixPlayerNetworkManager : SingletonMono<GalnetixPlayerNetworkManager>
{
	public static bool NETWORK_SCENE = false;

    public GameObject networkSwitchPanel;
    private VRInteractiveItem btnBack;
    private VRInteractiveItem btnContinue;
    private GalnetixNetworkManager networkManager;
    public bool allowUseDataNetwork = false;

    /// <summary>
    /// Returns false both when the panel is already up and when it has to be raised. Outside the
    /// play scene ShowNetworkPanel does nothing, so the second case still returns false with no
    /// panel shown.
    /// </summary>
    public bool shouldPlay() {
        // when network panel is shown do not play the video
        if (networkSwitchPanel != null && networkSwitchPanel.activeInHierarchy) {
            Debug.Log("=================should not play: alread show switch panel");
            return false;
        }

        // on the data network without permission, show the panel instead of playing
        if (SingletonMono<GalnetixNetworkManager>.Instance.isCellarNetwork && !allowUseDataNetwork && SingletonMono<GalnetixNetworkManager>.Instance.monitoring) {
            Debug.Log("=================should not play: going to show switch panel - " + SingletonMono<GalnetixNetworkManager>.Instance.isCellarNetwork + allowUseDataNetwork);
            ShowNetworkPanel();
            return false;
        }
        Debug.Log("=================should play");
        return true;
    }

    public void Activate() {
        if (networkSwitchPanel != null) {
            networkSwitchPanel.SetActive(false);
        }
        networkManager.StartMonitor();
        allowUseDataNetwork = false;
    }

    public void Deactivate() {
        if (networkSwitchPanel != null) {
            networkSwitchPanel.SetActive(false);
        }
        networkManager.StopMonitor();
        allowUseDataNetwork = false;
    }

    /// <summary>
    /// Does nothing unless the player's PLAY_SCENE flag is set. A lock-screen page on top is closed
    /// first so it does not cover the panel. NETWORK_SCENE stays true until HideNetworkPanel clears
    /// it.
    /// </summary>
    public void ShowNetworkPanel() {
        if (GalnetixPlayer.GalneTixPlayerManager.PLAY_SCENE) {
            Debug.Log("=================show Network Panel");
            if (WelriRex.WelriRexPage.IsTopPage<PageLockScreen>()) {
                WelriRex.WelriRexPage.ClosePage<PageLockScreen>();
            }
            PauseVideo();
            networkSwitchPanel.SetActive(true);
            ApplicationFacade.Instance.SendNotification("PAUSE_VIDEO");
            ApplicationFacade.Instance.SendNotification("SHOW_VIDEO_MASK");
            LoadingView.Hidden();
            NETWORK_SCENE = true;
        }
    }

    /// <summary>
    /// Uses activeSelf, so it can report true while a parent is inactive, unlike the
    /// activeInHierarchy checks in shouldPlay and OnNetworkChangeToWiFi.
    /// </summary>
    public bool isNetWorkPanelActive()
    {
        if (networkSwitchPanel != null)
        {
            return networkSwitchPanel.activeSelf;
        }
        return false;
    }

    public void HideNetworkPanel() {
        Debug.Log("=================hide Network Panel");
        networkSwitchPanel.SetActive(false);
        NETWORK_SCENE = false;
    }

    void ContinuePlayVideo() {
        if (GalnetixPlayer.GalneTixPlayerManager.PLAY_SCENE) {
            ApplicationFacade.Instance.SendNotification("RESUME_VIDEO");
            ApplicationFacade.Instance.SendNotification("HIDE_VIDEO_MASK");
        }
    }

    void ReturnToHome() {
        ApplicationFacade.Instance.SendNotification("STOP_VIDEO_AND_GOHOME");
    }

    void PauseVideo() {
        if (GalnetixPlayer.GalneTixPlayerManager.PLAY_SCENE) {
            ApplicationFacade.Instance.SendNotification("PAUSE_VIDEO");
        }
    }

    void OnBackClick() {
        allowUseDataNetwork = false;
        HideNetworkPanel();
        ReturnToHome();
    }
    /// <summary>
    /// Consent holds until the next Activate or Deactivate, so later switches back to carrier data
    /// do not raise the panel again.
    /// </summary>
    void OnContinueClick() {
        allowUseDataNetwork = true;
        HideNetworkPanel();
        ContinuePlayVideo();
    }

    void OnNetworkChangeToCellarNetwork() {
        Debug.Log("=================OnNetworkChangeToCellarNetwork");
        if (!allowUseDataNetwork) {
            ShowNetworkPanel();
        }
    }

    void OnNetworkChangeFromTo(NetworkReachability preState, NetworkReachability currentState) {
        preState = currentState;
    }

    /// <summary>
    /// Returning to Wi-Fi while the prompt is open dismisses it and resumes playback, leaving
    /// allowUseDataNetwork as it was.
    /// </summary>
    void OnNetworkChangeToWiFi() {
        Debug.Log("=================OnNetworkChangeToWiFi");
        if (networkSwitchPanel != null && networkSwitchPanel.activeInHierarchy) {
            HideNetworkPanel();
            ContinuePlayVideo();
        }
    }

    /// <summary>
    /// Losing connectivity only logs; the panel and playback are left as they are.
    /// </summary>
    void OnNetworkChangeToNotReachable() {
        Debug.Log("=================OnNetworkChangeToNotReachable");
    }

    void Start() {
        networkSwitchPanel = Instantiate(ResManager.Load("UI/NetworkChangePanel")) as GameObject;
        // The buttons are looked up by global name before the panel is deactivated, because
        // GameObject.Find only returns active objects.
        btnBack = GameObject.Find("ButtonBack").GetComponent<VRInteractiveItem>();
        btnContinue = GameObject.Find("ButtonContinue").GetComponent<VRInteractiveItem>();
        btnBack.OnClick += OnBackClick;
        btnContinue.OnClick += OnContinueClick;

        networkSwitchPanel.SetActive(false);

        networkManager = GalnetixNetworkManager.Instance;
        networkManager.OnNetworkChangeToCellarNetwork += OnNetworkChangeToCellarNetwork;
        networkManager.OnNetworkChangeToWiFi += OnNetworkChangeToWiFi;
        networkManager.OnNetworkChangeToNotReachable += OnNetworkChangeToNotReachable;
        networkManager.OnNetworkChangeFromTo += OnNetworkChangeFromTo;
    }
}
