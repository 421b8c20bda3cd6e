/*
 * Boots the app and turns raw input into app-level messages. Awake fades in from black, registers
 * handlers on GalnetixInputManager's events, instantiates the Screens prefab and reads the
 * Instance of several managers, which is all that is done with them here. Start then gets the
 * WelriRex facade, adds UmengReport, runs facade.Startup, records the start time and begins login.
 * Each input handler forwards the gesture to WelriRexPage's static input events, to a facade
 * notification, or to both; pause and recenter go to PlatformManager. Static flags on
 * GalneTixPlayerManager and GalnetixPlayerNetworkManager decide what a back press or a single tap
 * does.
 */
using UnityEngine;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using GalnetixPlayer;
using WelriRex;
using YTapping;
using UnityEngine.UI;


public class GalnetixApp : MonoBehaviour
{
	public static bool fromThirdPartVideoOnly = false;
	/// <summary>
	/// Whole seconds since 1970-01-01, with that epoch converted to local time. It is set once in
	/// Start and read through getAppStartTime, so it stays 0 before Start runs.
	/// </summary>
	private static long appStartTime;
	
	// init 
	void Awake ()
	{

        Debug.Log("---------GalnetixAPP AWAKE()");

        // Fades in from black over 0.5 at launch; the null argument means no completion callback
        // is passed.
        GalnetixScreenFadeOut.FadeInFromBlack(0.5f, null);

        GalnetixPlayerNetworkManager galnetixPlayerNetworkManager = GalnetixPlayerNetworkManager.Instance;

        GalnetixInputManager.Instance.OnBack += OnBack;
        GalnetixInputManager.Instance.OnSingleTapAndNothingClick += OnSingleTapAndNothingClick;
        GalnetixInputManager.Instance.OnDoubleTapAndNothingClick += OnDoubleTapAndNothingClick;
        GalnetixInputManager.Instance.OnLeft += OnSlideLeft;
        GalnetixInputManager.Instance.OnRight += OnSlideRight;
        GalnetixInputManager.Instance.OnUp += OnSlideUp;
        GalnetixInputManager.Instance.OnDown += OnSlideDown;

        GalnetixInputManager.Instance.OnLongLeft += OnLongSlideLeft;
        GalnetixInputManager.Instance.OnLongRight += OnLongSlideRight;
        GalnetixInputManager.Instance.OnLongUp += OnLongSlideUp;
        GalnetixInputManager.Instance.OnLongDown += OnLongSlideDown;
        GalnetixInputManager.Instance.OnLRCancel += OnLongLRSlideCancel;
        GalnetixInputManager.Instance.OnUDCancel += OnLongUDSlideCancel;
        GalnetixInputManager.Instance.OnLongReady += OnLongSlideReady;

        GalnetixInputManager.Instance.OnReCenter += OnReCenter;

        // The prefab must be under a Resources folder at Screens/Screens; otherwise Load returns
        // null and Instantiate gets nothing to copy.
        Instantiate(Resources.Load("Screens/Screens") as GameObject);
        SliderHoverManager sliderHoverManager = SliderHoverManager.Instance;
        PanelHoverManager panelHoverManager = PanelHoverManager.Instance;
        GalnetixSceneManager galnetixSceneManager = GalnetixSceneManager.Instance;
        YKeyManager yKeyManager = YKeyManager.Instance;
    }

    // use for initialization
    void Start()
    {
        Debug.Log("---------GalnetixAPP Start()");

        WelriRex.ApplicationFacade facade = ApplicationFacade.Instance as WelriRex.ApplicationFacade;
        gameObject.AddComponent<UmengReport>();

		// Runs in Start, after the input handlers were registered in Awake and after UmengReport
		// has been added to this object.
		facade.Startup();
		currentUnixTime();
        
        GalnetixUserManager.Instance.InitLogin();
	}
	
	void currentUnixTime()
	{
		// Converts the epoch to local time and subtracts it from local DateTime.Now.
		// Convert.ToInt64 rounds rather than truncates, so 90.6 seconds is stored as 91.
		DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1)); 
		appStartTime = System.Convert.ToInt64((DateTime.Now - start).TotalSeconds);
		
		setAppStarTime(appStartTime);
	}
	
	public static long getAppStartTime()
	{
		return appStartTime;
	}
	
	private void setAppStarTime(long _appStartTime)
	{
		appStartTime = _appStartTime;
	}
	
    /// <summary>
    /// Short slides go both to the page-level input event and to the facade, in that order. Long
    /// slides below send only a notification.
    /// </summary>
    private void OnSlideRight()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideRight);
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDE_RIGHT);
    }

	
    private void OnSlideLeft()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideLeft);
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDE_LEFT);
    }

	
    private void OnSlideUp()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideUp);
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDE_UP);
    }

	
    private void OnSlideDown()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SlideDown);
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_SLIDE_DOWN);
    }

	
    /// <summary>
    /// Long-slide handlers pass the SLIDESTATE as the notification body, so the receivers can read
    /// the stage of the gesture from it.
    /// </summary>
    private void OnLongSlideUp(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_SLIDE_UP,slidState);
    }

    private void OnLongSlideDown(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_SLIDE_DOWN,slidState);
    }

    private void OnLongSlideLeft(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_SLIDE_LEFT,slidState);
    }

    private void OnLongSlideRight(VRStandardAssets.Utils.VRInput.SLIDESTATE slidState)
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_SLIDE_RIGHT, slidState);
    }

    /// <summary>
    /// The cancel and ready notices carry no body; left/right and up/down cancels have separate
    /// names.
    /// </summary>
    private void OnLongLRSlideCancel()
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_LR_CANCEL);
    }
    private void OnLongUDSlideCancel()
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_UD_CANCEL);
    }

    private void OnLongSlideReady()
    {
        ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_LONG_READY);
    }

    /// <summary>
    /// Logs the pause state to the DebugPanel and hands it to PlatformManager; no facade
    /// notification is sent here.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        SingletonMono<DebugPanel>.Instance.log("OnApplicationPause: " + pauseStatus);
        PlatformManager.instance.PauseApplication(pauseStatus);
    }

    /// <summary>
    /// On the home discovery page, back quits the app and nothing else is notified. Anywhere else
    /// it sends INPUT_BACK to the mediators first and then fires the page back event.
    /// </summary>
    private void OnBack()
    {
        if (PageHomeDiscovery.isShowing)
        {
            Debug.Log("=====onback PageHomeDiscovery.isShowing");
            PlatformManager.instance.QuitApp();
            return;
        }
        else
        {
            ApplicationFacade.Instance.SendNotification(GalnetixNote.INPUT_BACK);
            WelriRexPage.TriggerOnInputBack();
        }
    }

    private void OnDoubleTapAndNothingClick()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.DoubleTapAndNothingClick);
    }

    /// <summary>
    /// The page event fires on every tap. In a play scene the live house gets the waiting room.
    /// Other playback shows the controls only when the live countdown, network, next-video and
    /// next-button flags are all clear.
    /// </summary>
    private void OnSingleTapAndNothingClick()
    {
        WelriRexPage.TriggerOnInputEvent(WelriRexPage.InputEvent.SingleTapAndNothingClick);

        if (GalneTixPlayerManager.PLAY_SCENE) //播放场景下点击
        {
            if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
            {
                ApplicationFacade.Instance.SendNotification(GalnetixNote.SHOW_WAITING_ROOM);
            }
            else if (!GalneTixPlayerManager.PLAY_LIVE_READY_SCENE && !GalnetixPlayerNetworkManager.NETWORK_SCENE &&
            !GalneTixPlayerManager.PLAY_NEXT_SECENE && !(GalneTixPlayerManager.CLICK_NEXT_BTN))
            {
                ApplicationFacade.Instance.SendNotification(GalnetixNote.SHOW_CONTROL_PLAY);
            }
        }
    }
    
    void OnReCenter()
    {
        PlatformManager.instance.Recenter();
    }

    // Update is called once per frame
	void Update ()
    {
	}
}
