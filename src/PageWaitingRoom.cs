/*
 * Page for the waiting room. The panel mediator's back event and device back input both fade to
 * black, close the page and return to the home scene. Hide lets the panel run its own back
 * handling before the base hide.
 */
using PureMVC.Interfaces;
using UnityEngine;
using WelriRex;

public class PageWaitingRoom : WelriRexPage
{
    WaitingRoomPanelMediator WaitingRoomPanel;

    public PageWaitingRoom()
        : base(UIType.Normal, UIMode.HideOther)
    {
    }
    
    public override void Init()
    {
        WaitingRoomPanel = ApplicationFacade.Instance.RetrieveMediator("WaitingRoomPanelMediator") as WaitingRoomPanelMediator;
        WaitingRoomPanel.OnPageBack += OnInputBack;
    }
    
    public override void OnInputBack()
    {
        GalnetixScreenFadeOut.FadeBlack2Black(() => {
            WelriRexPage.ClosePage();
            SingletonMono<GalnetixSceneManager>.Instance.ShowHomeScene();
        });
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        WaitingRoomPanel.OnBack();
        base.Hide();
    }
}
