using System;
using UnityEngine;
using VRStandardAssets.Utils;

/// <summary>
/// The unlock panel of the locked view (prefab UI/UnlockPanel). Its content starts hidden; the
/// unlock button raises OnUnlockClick.
/// </summary>
public class UnlockScreenPanel : MonoBehaviour
{
	public GameObject panel;
	public VRInteractiveItem btnUnlock;

	public Action OnUnlockClick;

	void Awake()
	{
		panel.SetActive(false);
		btnUnlock.OnClick += () =>
		{
			if (OnUnlockClick != null)
				OnUnlockClick();
		};
	}

	public void ShowView()
	{
		panel.SetActive(true);
	}

	public void HideView()
	{
		panel.SetActive(false);
	}

	public void ShowButton()
	{
		btnUnlock.gameObject.SetActive(true);
	}

	public void HideButton()
	{
		btnUnlock.gameObject.SetActive(false);
	}
}
