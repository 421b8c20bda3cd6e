/*
 * Mediates the login panel: OnRegister wires its login and close events and hides it, a login
 * click goes to GalnetixUserManager.Login with LoginSuccess and LoginFail as callbacks, and
 * closing is reported through OnPageBack. The mediator lists no notification interests.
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
public class LoginMediator : Mediator, IMediator
{
    /// <summary>
    /// Cannonical name of the Mediator
    /// </summary>
    public new const string NAME = "LoginMediator";

    /// <summary>
    /// Invoked by OnPageClose, both on the panel's close event and after a successful login; when
    /// null, closing does nothing.
    /// </summary>
    public Action OnPageBack;

    private LoginPanel _loginPanel;

    public LoginMediator(LoginPanel loginPanel)
        : base(NAME, loginPanel)
    {
    }

    private LoginPanel ViewLoginPanel
    {
        get { return (LoginPanel)ViewComponent; }
    }


    public void ShowView()
    {
        ViewLoginPanel.Show();
    }

    public void HideView()
    {
        ViewLoginPanel.Hide();
    }

    public override void OnRegister()
    {
        base.OnRegister();

        ViewLoginPanel.OnLoginClick += OnLoginClick;
        ViewLoginPanel.OnPageClose += OnPageClose;
        ViewLoginPanel.Hide();
    }

    public void LoginSuccess(int code, UserObject userInfo)
    {
        // Only code 1 with a user counts as success; it broadcasts USER_LOGIN before closing the
        // page, and any other code is ignored here.
        if (code == 1 && userInfo != null)
        {
            SendNotification(NotificationNames.USER_LOGIN, userInfo);
            OnPageClose();
        }

    }

    public void LoginFail(int code, string msg, string captchaKey = null, string captchaData = null)
    {
        // Code 2005 with both captcha values refreshes the captcha on the panel; in every case the
        // message is shown as a free-text toast with the default duration.
        if (code == 2005 && !string.IsNullOrEmpty(captchaData) && !string.IsNullOrEmpty(captchaKey))
        {
            ViewLoginPanel.setCode(captchaData, captchaKey);
        }
        GalnetixToast.Show(msg);
    }
    void OnLoginClick(string passport, string password,string captchaCode,string captchaKey)
    {
        GalnetixUserManager.Instance.Login(passport, password, captchaCode, captchaKey, LoginSuccess, LoginFail);

        
    }

    void OnPageClose()
    {
        if (OnPageBack != null)
        {
            OnPageBack();
        }
    }

    public override IEnumerable<string> ListNotificationInterests
    {
        get
        {
            List<string> notificationList = new List<string>();
            
            return notificationList;
        }
    }

    public override void HandleNotification(INotification note)
    {
        switch (note.Name)
        {

            default:
                Debug.LogError("LoginMediator.HandleNotification no case " + note.Name);
                break;
        }
    }
  
}
}
