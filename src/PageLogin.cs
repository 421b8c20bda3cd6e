/*
 * Login page that shows and hides the shared LoginMediator view; the mediator's OnPageBack event
 * and back input both close the page.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PageLogin : WelriRexPage
{
	private LoginMediator loginPanel;

	public PageLogin()
		: base(UIType.Normal, UIMode.NeedBack)
	{

	}

	public override void Init()
	{
		Debug.Log("=====PageLogin Init");

		loginPanel = (LoginMediator) ApplicationFacade.Instance.RetrieveMediator("LoginMediator");
		// Routes the mediator's own back request through OnBackEvent to ClosePage.
		loginPanel.OnPageBack += OnBackEvent;
	}

	public override void Refresh()
	{
		Debug.Log("=====PageLogin Refresh");
	}

	public override void Active() {
		Debug.Log("=====PageLogin Active");
		loginPanel.ShowView ();
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageLogin Hide");
		loginPanel.HideView();
		base.Hide();
	}

	private void OnBackEvent()
	{
		ClosePage();
	}

	public override void OnInputBack()
	{
		OnBackEvent();
	}
}
