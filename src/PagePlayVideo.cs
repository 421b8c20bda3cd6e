/*
 * Playback page. Refresh takes the ContentItemVO and the play source from the Intent and sends
 * START_PLAY_VIDEO, then REPORT_VODVV. Active shows the control panel and hides the live house
 * entry and banner. Hide hides both panels and deactivates the player network manager. Back, from
 * input or from the control panel's button, fades to black before closing.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PagePlayVideo : WelriRexPage
{
	VideoControlPanelMediator videoPlayPanel;
	PlayVideoMediator playVideoPanel;

	public PagePlayVideo()
		: base(UIType.Normal, UIMode.HideOther)
	{

	}

	public static string entryVideoId = string.Empty;
	
	public override void Init()
	{
		Debug.Log("=====PagePlayVideo Init");

		playVideoPanel = (PlayVideoMediator) ApplicationFacade.Instance.RetrieveMediator("PlayVideoMediator");
		videoPlayPanel = (VideoControlPanelMediator) ApplicationFacade.Instance.RetrieveMediator("VideoControlPanelMediator");
		videoPlayPanel.OnBtnBack += delegate() {
			OnInputBack();
		};
	}
	
	public override void Refresh()
	{
		Debug.Log("=====PagePlayVideo Refresh");
		if (Intent != null)
		{
			ContentItemVO videoEntity = (ContentItemVO) Intent.GetData("data");
			// playFrom is stored on the control panel before the notifications, because
			// REPORT_VODVV sends that stored value.
			videoPlayPanel.playFrom = (string)Intent.GetData("playFrom");

			if (videoEntity != null)
			{
				ApplicationFacade.Instance.SendNotification("START_PLAY_VIDEO", videoEntity);
				ApplicationFacade.Instance.SendNotification("REPORT_VODVV", videoPlayPanel.playFrom);
			}
			else
			{
				Debug.LogError("=====PagePlayVideo refresh intent data is null");
			}
		}
	}

	public override void Active()
	{
		Debug.Log("=====PagePlayVideo Active");
		videoPlayPanel.ShowVideoPlay();

		ApplicationFacade.Instance.SendNotification("HIDE_LIVE_HOUSE_ENTRY");
		ApplicationFacade.Instance.SendNotification ("HIDE_HOME_BANNER");
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PagePlayVideo Hide");
		videoPlayPanel.HideVideoPlay();
		playVideoPanel.HideView();
		GalnetixPlayerNetworkManager.Instance.Deactivate();
		base.Hide();
	}

	public override void OnInputBack()
	{
		// Cleared at once, before the fade; closing the page and showing the home scene wait for
		// the fade callback.
		entryVideoId = string.Empty;
		GalnetixScreenFadeOut.FadeBlack2Black (delegate() {
			ClosePage();
			GalnetixSceneManager.Instance.ShowHomeScene();
		});
	}
}
