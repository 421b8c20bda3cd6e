/*
 * Album sub-list page. Refresh reads an album ContentItemVO and the play source from the Intent,
 * updates the album panel and requests its card list. Active and Hide show and hide the album and
 * card list panels, and Active also shows the live house entry and banner and hides the logo.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PageSubCardList : WelriRexPage
{
	AlbumMediator albumPanel;
	CardListMediator cardListPanel;
	ContentItemVO currentAlbum;

	public PageSubCardList()
		: base(UIType.Normal, UIMode.HideOther)
	{

	}

	public override void Init()
	{
		Debug.Log("=====PageSubCardList Init");

		albumPanel = (AlbumMediator) ApplicationFacade.Instance.RetrieveMediator("AlbumMediator");
		cardListPanel = (CardListMediator) ApplicationFacade.Instance.RetrieveMediator("CardListMediator_SUBLIST");
		albumPanel.OnPageBack += OnInputBack;
	}

	public override void Refresh()
	{
		Debug.Log("=====PageSubCardList Refresh");

		if (Intent != null)
		{
			cardListPanel.playFrom = (string)Intent.GetData("playFrom");
			ContentItemVO categoryEntity = (ContentItemVO) Intent.GetData("data");

			if (categoryEntity != null)
			{
				currentAlbum = categoryEntity;
				albumPanel.RefreshCategoryData(currentAlbum);
				// CategoryId gives 0 with a logged error if the item is not an album; each request
				// gets a new lock id from LockManager.
				CategoryListProxy.CategoryInfo categoryInfo = new CategoryListProxy.CategoryInfo(categoryEntity.CategoryId, 1, LockManager.Instance.GenNextLoadCardListLockId());
				ApplicationFacade.Instance.SendNotification("LOAD_CARD_LIST", categoryInfo);
			}
			else
			{
				Debug.LogError("=====PageSubCardList refresh intent data is null");
			}
		}
	}

	public override void Active()
	{
		Debug.Log("=====PageSubCardList Active");
		albumPanel.ShowAlbumPanel();
		cardListPanel.ShowCardListPanel(true);
		GalnetixLogo.Instance.Hide();
		ApplicationFacade.Instance.SendNotification ("SHOW_LIVE_HOUSE_ENTRY");

		ApplicationFacade.Instance.SendNotification ("SHOW_HOME_BANNER");
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageSubCardList Hide");
		albumPanel.HideAlbumPanel();
		cardListPanel.HideCardListPanel();
		base.Hide();
	}

	public override void OnInputBack()
	{
		ClosePage();
		// Cards are cleared after closing, so the next album opens with an empty list.
		cardListPanel.ClearItems ();
	}
}
