/*
 * Lock-view page over video playback. Active locks the current screen and the control UI to the
 * camera and shows a hint toast, and Hide undoes this, restores the movie scene, recenters and
 * sends SHOW_CONTROL_PLAY. In gaze-control mode an unlock panel and the gaze raycaster's isLocking
 * flag are toggled as well. Back, a double tap with nothing hit, or the unlock button close the
 * page.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PageLockScreen : WelriRexPage
{
	VideoControlPanelMediator videoControlPanelMediator;
	UnlockScreenPanel unlockScreenPanel;
	LockGazeRaycast lockGazeRaycast;

	public PageLockScreen()
		: base(UIType.Normal, UIMode.NeedBack)
	{

	}
		
	public override void Init()
	{
		Debug.Log("=====PageLockScreen Init");

		videoControlPanelMediator = (VideoControlPanelMediator) ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator");
		
		GameObject Prefab_unlockPanel = ResManager.Load("UI/UnlockPanel") as GameObject;
		GameObject unlockPanel = GameObject.Instantiate(Prefab_unlockPanel);
		unlockScreenPanel = unlockPanel.transform.GetComponentInChildren<UnlockScreenPanel>();
		unlockScreenPanel.OnUnlockClick = delegate {
			ClosePage();
		};

		if (GlobalConfig.VRMode_GazeControl) {
			// Looked up only in gaze mode; Active and Hide use it under the same flag, so the flag
			// must not turn on after Init.
			lockGazeRaycast = GameObject.Find("GazeRaycast").GetComponent<LockGazeRaycast>();
		}
	}

	public override void Refresh()
	{
		Debug.Log("=====PageLockScreen Refresh");
	}

	public override void Active()
	{
		Debug.Log("=====PageLockScreen Active");

		GalnetixSceneManager.Instance.HideDarkScene();

		GalnetixScreenManager.Instance.LockCurrentScreen();
		GalnetixToast.Show("按返回键或点击下方解锁按钮可以退出锁定视角", 2f);
		videoControlPanelMediator.LockUIWithCamera();

		if (GlobalConfig.VRMode_GazeControl) {
			unlockScreenPanel.HideButton ();
			unlockScreenPanel.ShowView ();
			lockGazeRaycast.isLocking = true;
		}
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageLockScreen Hide");

		videoControlPanelMediator.UnlockUIWithCamera();
		ExitLockMode();
		GalnetixToast.HideAll();

		if (GlobalConfig.VRMode_GazeControl) {
			unlockScreenPanel.HideView ();
			lockGazeRaycast.isLocking = false;
		}
		base.Hide();
	}

	private static void ExitLockMode ()
	{
		// Runs after the control UI is unlocked in Hide, so scene, screen and view orientation are
		// restored before the playback controls are shown again.
		GalnetixSceneManager.Instance.ShowMovieScene();
		GalnetixScreenManager.Instance.UnlockCurrentScreen();
		PlatformManager.instance.Recenter();
		ApplicationFacade.Instance.SendNotification("SHOW_CONTROL_PLAY");
	}

	private void OnBackEvent()
	{
		ClosePage ();
	}
	
	public override void OnInputEvent(InputEvent eventType)
	{
		switch (eventType)
		{
		// A single tap on empty space only repeats the hint; the slide cases do nothing.
		case InputEvent.SingleTapAndNothingClick:
			GalnetixToast.Show ("按返回键或点击下方解锁按钮可以退出锁定视角", 2f);
			break;
			
			// 退出锁定视角
		case InputEvent.DoubleTapAndNothingClick:
			ClosePage();
			break;
			
		case InputEvent.SlideUp:
			break;
			
		case InputEvent.SlideDown:
			break;
			
		case InputEvent.SlideLeft:
			break;
			
		case InputEvent.SlideRight:
			break;
		}
	}

	public override void OnInputBack()
	{
		OnBackEvent();
	}
}
