/*
 * Mediates the tab bar: the constructor subscribes to its three tab events, the discovery tab
 * calls OnBtnBack and the mine tab opens PageTabMine, while the public methods switch the panel
 * between discovery, mine and hidden states. No notifications are listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using UnityEngine;
using WelriRex;

namespace WelriRex
{
/// <summary>
/// 页面弹层Mediator
/// </summary>
public class TabListMediator : Mediator, IMediator
{
    /// <summary>
    /// Cannonical name of the Mediator
    /// </summary>
    public new const string NAME = "TabListMediator";



    /// <summary>
    /// Raised by the discovery tab; when left unset, the tap is ignored.
    /// </summary>
    public Action OnBtnBack;


    public TabListMediator(TabPanel ViewComponent) : base(NAME, ViewComponent)
    {
        View.OnLoadRecommend += TabItem_LoadDiscovery;
        View.OnLoadSubscribe += TabItem_LoadSubscribe;
        View.OnLoadMine += TabItem_LoadMine;
    }

    private TabPanel View
    {
        get { return (TabPanel)ViewComponent; }
    }


    void TabItem_LoadSubscribe()
    {
    }

    void TabItem_LoadDiscovery()
    {
        if (OnBtnBack != null)
        {
            OnBtnBack();
        }
    }

    void TabItem_LoadMine()
    {
        // Opens the mine page directly instead of calling back to the owner as the discovery tab
        // does.
        WelriRexPage.ShowPage<PageTabMine>();
    }

    public void ShowDiscoveryView()
    {
        View.ShowDiscoveryView();
    }
    public void ShowMineView()
    {
        View.ShowMineView();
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
            return notificationList;
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            // The empty interest list means the framework routes nothing here, so this default
            // only logs.
            default:
                Debug.LogError("TabListMediator.HandleNotification no case " + note.Name);
                break;
        }

    }

}
}
