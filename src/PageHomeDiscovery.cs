/*
 * Home discovery page. Init looks up the category, card list, live house, tab and banner mediators
 * and requests category and banner data. Active shows the panels, logo, live house entry and
 * banner, and Hide hides them again. The static isShowing is true after Active and false after
 * Hide. Back input is ignored, so this page is never closed by back.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PageHomeDiscovery : WelriRexPage
{
	TabListMediator tabListPanel;
	CategoryListMediator categoryListPanel;
	CardListMediator cardListPanel;
	LiveHousePanelMediator liveHousePanelMediator;
	BannerMediator bannerPanelMediator;

	public PageHomeDiscovery()
		: base(UIType.Normal, UIMode.HideOther)
	{

	}

	public static bool isShowing = false;

	public override void Init()
	{
		Debug.Log("=====PageHomeDiscovery Init");

		categoryListPanel = (CategoryListMediator)ApplicationFacade.Instance.RetrieveMediator("CategoryListMediator");
		cardListPanel = (CardListMediator) ApplicationFacade.Instance.RetrieveMediator("CardListMediator_HOME");
		liveHousePanelMediator = (LiveHousePanelMediator)ApplicationFacade.Instance.RetrieveMediator("LiveHousePanelMediator");

		tabListPanel = (TabListMediator) ApplicationFacade.Instance.RetrieveMediator("TabListMediator");
		// Category and banner loads are requested once here, right after their mediators are
		// retrieved.
		ApplicationFacade.Instance.SendNotification("LOAD_CATEGORY_LIST");

		bannerPanelMediator = (BannerMediator) ApplicationFacade.Instance.RetrieveMediator("BannerMediator");
		ApplicationFacade.Instance.SendNotification("LOAD_HOME_BANNER_DATA");
	}

	public override void Refresh()
	{
		Debug.Log("=====PageHomeDiscovery Refresh");
		GalnetixDataManager.SetUseLockerCategory ();
	}

	public override void Active()
	{
		Debug.Log("=====PageHomeDiscovery Active");

		categoryListPanel.ShowCategoryPanel();
		// Passes the card list's own FirstUpdateComplete flag through to its show call.
		cardListPanel.ShowCardListPanel(cardListPanel.FirstUpdateComplete);
		tabListPanel.ShowDiscoveryView();
		GalnetixLogo.Instance.Show();
		ApplicationFacade.Instance.SendNotification ("SHOW_LIVE_HOUSE_ENTRY");

		ApplicationFacade.Instance.SendNotification ("SHOW_HOME_BANNER");
		isShowing = true;
		CategoryListProxy categoryListProxy = categoryListPanel.GetCategoryListProxy();
		// If an earlier category load stopped early, as flagged by LoadDataBreak, the load
		// restarts each time the page becomes active.
		if(categoryListProxy.LoadDataBreak)
		{
			categoryListProxy.LoadCategoryData();
		}
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageHomeDiscovery Hide");

		categoryListPanel.HideCategoryPanel();
		cardListPanel.HideCardListPanel();
		tabListPanel.HideView();
		GalnetixLogo.Instance.Hide();
		ApplicationFacade.Instance.SendNotification ("HIDE_LIVE_HOUSE_ENTRY");

		ApplicationFacade.Instance.SendNotification ("HIDE_HOME_BANNER");
		isShowing = false;
		base.Hide();
	}

	public override void OnInputBack()
	{
	}
}
