using UnityEngine;

/// <summary>
/// The app logo over the home scene.
/// </summary>
public class GalnetixLogo : SingletonMono<GalnetixLogo>
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
