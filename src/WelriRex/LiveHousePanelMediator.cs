/*
 * Connects the live-house entry panel to PureMVC notifications: it stores the content passed with
 * SHOW_LIVE_HOUSE_ENTRY, shows or hides the panel, triggers loading of the newest live-house
 * detail and forwards background-music commands to the view. When the panel raises
 * OnLiveHouseEntry, it reports the entry and runs a screen fade; inside the fade callback it hides
 * the panel, shows PageWaitingRoom, sends START_PLAY_LIVEHOUSE with the stored content and sets
 * GalneTixPlayerManager.LIVE_HOUSE_SCENE.
 */
using AVOSCloud.Json;
using System.Collections.Generic;
using UnityEngine;
using GalnetixPlayer;
using WelriRex;

namespace WelriRex
{
public class LiveHousePanelMediator  : PureMVC.Patterns.Mediator, PureMVC.Interfaces.IMediator
{
    public new const string NAME = "LiveHousePanelMediator";

    /// <summary>
    /// Last content received with SHOW_LIVE_HOUSE_ENTRY; it is what START_PLAY_LIVEHOUSE carries on
    /// entry, and stays null until such a notification supplies one.
    /// </summary>
    private ContentItemVO liveHouseContent;

	public LiveHousePanelMediator(LiveHouseEntryPanel view)
		: base(NAME, view)
	{
        view.OnLiveHouseEntry += EnterLiveHouse;
        // The panel starts hidden until a SHOW_LIVE_HOUSE_ENTRY notification arrives.
        hideView();
	}

    private LiveHouseEntryPanel View
    {
        get { return (LiveHouseEntryPanel)ViewComponent; }
    }
    void EnterLiveHouse()
    {
        GalnetixReportManager.ReportInLiveHouse();
        GalnetixScreenFadeOut.FadeBlack2Black(() =>
        {
            View.HideView();
            WelriRexPage.ShowPage<PageWaitingRoom>();
            SendNotification(NotificationNames.START_PLAY_LIVEHOUSE, this.liveHouseContent);
            GalneTixPlayerManager.LIVE_HOUSE_SCENE = true;
        });
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            IList<string> notificationList = new List<string>();
            notificationList.Add(NotificationNames.HIDE_LIVE_HOUSE_ENTRY);
            notificationList.Add(NotificationNames.SHOW_LIVE_HOUSE_ENTRY);
            notificationList.Add(NotificationNames.LOAD_LIVE_HOUSE_DATA);
            notificationList.Add(NotificationNames.PLAY_BGM);
            notificationList.Add(NotificationNames.STOP_BGM_DIRECT);
            notificationList.Add(NotificationNames.STOP_BGM_ANIMATION);
            return notificationList;
        }
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification note)
    {
        switch (note.Name)
        {
            case NotificationNames.SHOW_LIVE_HOUSE_ENTRY:
                // A null body keeps the previously stored content, so re-showing needs no payload;
                // a body of another type becomes null through as, and then nothing is shown.
                if (note.Body != null)
                {
                    this.liveHouseContent = note.Body as ContentItemVO;
                }
                if(this.liveHouseContent != null)
                {
                    View.ShowView(liveHouseContent);
                }         
                break;
            case NotificationNames.HIDE_LIVE_HOUSE_ENTRY:
                View.HideView();
                break;
            case NotificationNames.LOAD_LIVE_HOUSE_DATA:
                GalnetixPlayer.GalneTixPlayerManager.Instance.GetLiveHouseNewestDetail();
                break;
            case NotificationNames.PLAY_BGM:
                View.playAudio2D();
                break;
            case NotificationNames.STOP_BGM_ANIMATION:
                View.stopAudio2D();
                break;
            case NotificationNames.STOP_BGM_DIRECT:
                View.stopBgm();
                break;

            // Each of the six listed interests has a case, so this only logs if the list and the
            // cases drift apart.
            default:
                Debug.LogError("LiveHousePanelMediator.HandleNotification no case " + note.Name);
                break;
        }
    }

    public void hideView()
    {
        View.HideView();
    }
}
}
