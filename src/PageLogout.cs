/*
 * Logout confirmation page built from the UI/LogoutPanel prefab in Init; cancel and back input
 * close it, and confirming logs the user out first.
 */
using UnityEngine;
using WelriRex;
using PureMVC.Patterns;

public class PageLogout : WelriRexPage
{
	LogoutPanel View;

	public PageLogout()
		: base(UIType.Normal, UIMode.NeedBack)
	{

	}

	public override void Init()
	{
		Debug.Log("=====PageLogout Init");
		GameObject Prefab_LogoutPanel = ResManager.Load("UI/LogoutPanel") as GameObject;
		GameObject LogoutPanel = GameObject.Instantiate(Prefab_LogoutPanel);
		View = LogoutPanel.GetComponentInChildren<LogoutPanel>();
		View.OnCancel += OnBackEvent;
		View.OnLogout += delegate {
			// The user manager logs out before USER_LOGOUT is broadcast, and the page closes only
			// after both have run.
			GalnetixUserManager.Instance.Logout();
			ApplicationFacade.Instance.SendNotification("USER_LOGOUT");
			OnBackEvent();
		};
	}

	public override void Refresh()
	{
		Debug.Log("=====PageLogout Refresh");
	}

	public override void Active() {
		Debug.Log("=====PageLogout Active");
		View.Show();
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageLogout Hide");
		View.Hide ();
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
