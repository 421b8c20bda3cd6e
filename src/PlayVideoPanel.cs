using System;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// The menu button shown over a playing video; a click raises OnMenuClick.
/// </summary>
public class PlayVideoPanel : MonoBehaviour
{
	public VRInteractiveItem btnMenu;

	public event Action OnMenuClick;

	void Awake()
	{
		btnMenu.OnClick += () =>
		{
			if (OnMenuClick != null)
				OnMenuClick();
		};
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}
}
