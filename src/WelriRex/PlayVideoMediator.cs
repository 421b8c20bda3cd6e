/*
 * Shows or hides the play-video menu panel and turns its menu clicks into scene-dependent
 * notifications. A click does nothing unless GalneTixPlayerManager.PLAY_SCENE is set; in the live
 * house it sends SHOW_WAITING_ROOM, otherwise it sends SHOW_CONTROL_PLAY only when none of the
 * live-ready, network, next-video or next-button flags are set. Notifications change the panel
 * only while PagePlayVideo is the top page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using UnityEngine;
using GalnetixPlayer;
using WelriRex;

namespace WelriRex
{
/// <summary>
/// 页面弹层Mediator
/// </summary>
public class PlayVideoMediator : Mediator, IMediator
{
    /// <summary>
    /// Cannonical name of the Mediator
    /// </summary>
    public new const string NAME = "PlayVideoMediator";


    public Action OnBtnMenu;

    public PlayVideoMediator(PlayVideoPanel ViewComponent)
        : base(NAME, ViewComponent)
    {
        View.OnMenuClick += OnVideoMenuClick;
    }

    private PlayVideoPanel View
    {
        get { return (PlayVideoPanel)ViewComponent; }
    }

    void OnVideoMenuClick()
    {
        Debug.Log("PlayVideoMediator.OnVideoMenuClick");
        // LIVE_HOUSE_SCENE, checked below, is the flag that entering the live house sets to true.
        if (GalneTixPlayerManager.PLAY_SCENE)
        {
            
            if (GalneTixPlayerManager.LIVE_HOUSE_SCENE)
            {
                //如果在落地页，点击返回键的时候“进入直播厅”按钮没有消失的话，关闭直播厅
                ApplicationFacade.Instance.SendNotification(NotificationNames.SHOW_WAITING_ROOM);
            }
            else if (!GalneTixPlayerManager.PLAY_LIVE_READY_SCENE
                && !GalnetixPlayerNetworkManager.NETWORK_SCENE
                && !GalneTixPlayerManager.PLAY_NEXT_SECENE
                && !GalneTixPlayerManager.CLICK_NEXT_BTN)
            {
                // This mediator also listens for SHOW_CONTROL_PLAY, so on the play page a click
                // ends with the control shown and this menu view hidden.
                ApplicationFacade.Instance.SendNotification(NotificationNames.SHOW_CONTROL_PLAY);
            }
            

        }
    }

    public void ShowView()
    {
        View.ShowView();
    }

    public void HideView()
    {
        View.HideView();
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
            notificationList.Add(NotificationNames.SHOW_CONTROL_PLAY);
            notificationList.Add(NotificationNames.HIDE_CONTROL_PLAY);
            notificationList.Add(NotificationNames.SHOW_PLAY_VIDEO_MENU);
            notificationList.Add(NotificationNames.HIDE_PLAY_VIDEO_MENU);
            return notificationList;
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            // The menu and the play control are kept exclusive: showing the control hides this
            // view, and hiding the control shows it again.
            case NotificationNames.SHOW_CONTROL_PLAY:
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.HideView();
                }
                break;
            case NotificationNames.HIDE_CONTROL_PLAY:
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.ShowView();
                }
                break;
            // Explicit menu requests map directly to showing or hiding the view, under the same
            // top-page check.
            case NotificationNames.SHOW_PLAY_VIDEO_MENU:
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.ShowView();
                }
                break;
            case NotificationNames.HIDE_PLAY_VIDEO_MENU:
                if (WelriRexPage.IsTopPage<PagePlayVideo>())
                {
                    View.HideView();
                }
                break;

            // Only reached if the four listed interests and these cases diverge.
            default:
                Debug.LogError("PlayVideoMediator.HandleNotification no case " + note.Name);
                break;
        }
    }
}
}
