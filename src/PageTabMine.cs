/*
 * Page that shows the history card list together with the tab bar and the personal view. Init
 * looks up the shared mediators and requests the first page of the history category. Active wires
 * the back button and shows every part, and Hide undoes both. Back input and the tab bar's back
 * button both close the page.
 */
using UnityEngine;
using WelriRex;

/// <summary>
/// 个人中心
/// </summary>
public class PageTabMine : WelriRexPage
{
    TabListMediator tabListPanel;
    CardListMediator cardListPanel;
    MineMediator minePanel;

    public PageTabMine()
        : base(UIType.Normal, UIMode.HideOther)
    {
    }

    public override void Init()
    {
        UnityEngine.Debug.Log("=====PageTabMine Init");
        // These mediators must already be registered under these names; for a missing one, the as
        // cast leaves the field null.
        tabListPanel = ApplicationFacade.Instance.RetrieveMediator("TabListMediator") as TabListMediator;
        cardListPanel = ApplicationFacade.Instance.RetrieveMediator(CardListMediator.NAME_HISTORY) as CardListMediator;
        minePanel = ApplicationFacade.Instance.RetrieveMediator("MineMediator") as MineMediator;

        // The history category is selected first because the request reads its CategoryId from
        // currentHistoryCategory. The request asks for page 1 with a fresh lock id.
        GalnetixDataManager.SetUseHistoryCategory();
        ApplicationFacade.Instance.SendNotification(ApplicationFacade.LOAD_CARD_LIST, new CategoryListProxy.CategoryInfo(GalnetixDataManager.currentHistoryCategory.categoryInfo.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId()));
    }

    public override void Refresh()
    {
        UnityEngine.Debug.Log("=====PageTabMine Refresh");
    }

    public override void Active()
    {
        UnityEngine.Debug.Log("=====PageTabMine Active");
        // The handler is subscribed here and removed in Hide, so repeated Active/Hide cycles keep
        // a single handler instead of stacking them.
        tabListPanel.OnBtnBack += OnBackEvent;
        
        tabListPanel.ShowMineView();

        cardListPanel.ShowCardListPanel();

        minePanel.ShowView();

        GalnetixLogo.Instance.Show();

        ApplicationFacade.Instance.SendNotification(ApplicationFacade.SHOW_LIVE_HOUSE_ENTRY);
        ApplicationFacade.Instance.SendNotification("SHOW_HOME_BANNER");

        base.Active();
    }

    public override void Hide()
    {
        UnityEngine.Debug.Log("=====PageTabMine Hide");

        tabListPanel.OnBtnBack -= OnBackEvent;
        tabListPanel.HideView();
        cardListPanel.HideCardListPanel();

        minePanel.HideView();
        GalnetixLogo.Instance.Hide();
        base.Hide();
    }

    private void OnBackEvent()
    {
        WelriRexPage.ClosePage();
    }

    public override void OnInputBack()
    {
        OnBackEvent();
    }
}
