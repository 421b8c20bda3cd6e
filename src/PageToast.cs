/*
 * Pop-up toast page that needs no back handling: Init instantiates the UI/Toast prefab, Hide hides
 * its toast, and back input is ignored.
 */
using UnityEngine;
using WelriRex;

public class PageToast : WelriRexPage
{
	private GalnetixToast View;
	public PageToast()
		: base(UIType.PopUp, UIMode.NoNeedBack)
	{
	}

	public override void Init()
	{
		Debug.Log("=====PageToast Init");
		GameObject Prefab_Toast = ResManager.Load("UI/Toast") as GameObject;
		GameObject ToastPanel = GameObject.Instantiate(Prefab_Toast);
		View = ToastPanel.GetComponentInChildren<GalnetixToast>();
	}

	public override void Refresh()
	{
		Debug.Log("=====PageToast Refresh");
	}

	public override void Active()
	{
		Debug.Log("=====PageToast Active");
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageToast Hide");
		// Hiding the page also hides any toast currently on screen.
		View.HideToast();
		base.Hide();
	}

	public override void OnInputBack()
	{
	}
}
