/*
 * Shows the ball view of the shared CategoryListMediator and hides the logo while active, and
 * reverses both on Hide; back input closes the page.
 */
using UnityEngine;
using WelriRex;

public class PageBallArea : WelriRexPage
{
	CategoryListMediator ballAreaPanel;
	public PageBallArea()
		: base(UIType.Normal, UIMode.HideOther)
	{
	}

	public override void Init()
	{
		Debug.Log("=====PageBallArea Init");

		// Fetched in Init, so Active and Hide depend on Init having run first.
		ballAreaPanel = (CategoryListMediator)ApplicationFacade.Instance.RetrieveMediator("CategoryListMediator");
	}

	public override void Refresh()
	{
		Debug.Log("=====PageBallArea Refresh");
	}

	public override void Active()
	{
		Debug.Log("=====PageBallArea Active");

		ballAreaPanel.ShowBallView();
		GalnetixLogo.Instance.Hide();
		base.Active();
	}

	public override void Hide()
	{
		Debug.Log("=====PageBallArea Hide");
		ballAreaPanel.HideBallView();
		GalnetixLogo.Instance.Show();
		base.Hide();
	}

	public override void OnInputBack()
	{
		ClosePage();
	}
}
