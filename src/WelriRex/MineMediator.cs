/*
 * Mediates the mine panel: it wires the user, history and local-video buttons, and keeps the
 * displayed user and history list in step with USER_LOGIN and USER_LOGOUT. Both list loads first
 * switch GalnetixDataManager to a category, history or local, and then send LOAD_CARD_LIST with a
 * CategoryInfo built from that category's id and a fresh lock id from LockManager. The MinePanel
 * is the PureMVC view component passed to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PureMVC.Core;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using WelriRex;

namespace WelriRex
{
/// <summary>
/// 我的菜单Mediator
/// </summary>
public class MineMediator : Mediator, IMediator
{
    /// <summary>
    /// Cannonical name of the Mediator
    /// </summary>
    public new const string NAME = "MineMediator";

    public Action OnPageBack;

    private CardListProxy menuProxy;

    private CardListPanel _cardPanel;

    private MinePanel _minePanel;

    private IList<ContentItemVO> LocalVideos;

    public MineMediator(CardListPanel cardlistView, MinePanel mineView)
        : base(NAME, mineView)
    {
        _cardPanel = cardlistView;

        _minePanel = mineView;

    }

    private CardListPanel ViewCardPanel
    {
        get { return _cardPanel; }
    }

    private MinePanel ViewMinePanel
    {
        get { return _minePanel; }
    }

    public void ShowView()
    {
        ViewMinePanel.Show();
        // History is reloaded every time the panel is shown, not only when the login state
        // changes.
        RefreshHistory();
    }

    public void HideView()
    {
        ViewMinePanel.Hide();
    }

    public override void OnRegister()
    {
        base.OnRegister();

        menuProxy = Facade.RetrieveProxy(CardListProxy.NAME) as CardListProxy;

        ViewMinePanel.OnUserClick += OnUserClick;
        ViewMinePanel.OnHistoryClick += RefreshHistory;
        ViewMinePanel.OnLocalVideosClick += GetLocalVideos;
        ViewMinePanel.Hide();
    }

    private void OnUserClick()
    {
        // Logged-in users get the logout page, everyone else the login page.
        if(GalnetixUserManager.Instance.isLogin)
        {
            WelriRexPage.ShowPage<PageLogout>();
        }
        else
        {
            WelriRexPage.ShowPage<PageLogin>();
        }
       
    }


    //获取本地视频列表
    public void GetLocalVideos()
    {
        GalnetixDataManager.SetUseLocalCategory();

        // The local category state is replaced with a new CurrentCategoryInfo before the load
        // request goes out.
        GalnetixDataManager.currentLocalCategory = new CurrentCategoryInfo();

        SendNotification(NotificationNames.LOAD_CARD_LIST, new CategoryListProxy.CategoryInfo(GalnetixDataManager.LOCAL_CATEGORY_ID, 1, LockManager.Instance.GenNextLoadCardListLockId()));
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            return new List<string>{
                NotificationNames.USER_LOGIN,
                NotificationNames.USER_LOGOUT,
            };
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {
            case NotificationNames.USER_LOGIN:
                // A direct cast, so a body of another type throws; a null body skips the avatar
                // and name update but still refreshes history.
                UserObject userInfo = (UserObject)note.Body;
                if(userInfo != null)
                {
                    _minePanel.SetUserLogin(userInfo.avatar, userInfo.name);
                }
                RefreshHistory();
                break;
            case NotificationNames.USER_LOGOUT:
                _minePanel.SetUserLogout();
                RefreshHistory();
                break;

            default:
                Debug.LogError("MineMediator.HandleNotification no case " + note.Name);
                break;
        }

    }

    public void RefreshHistory()
    {
        GalnetixDataManager.SetUseHistoryCategory();

        // The category id is read from currentHistoryCategory only after SetUseHistoryCategory has
        // run, and the request goes through ApplicationFacade.Instance rather than this mediator's
        // own SendNotification.
        ApplicationFacade.Instance.SendNotification(NotificationNames.LOAD_CARD_LIST, new CategoryListProxy.CategoryInfo(GalnetixDataManager.currentHistoryCategory.categoryInfo.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId()));
    }
  
}
}
