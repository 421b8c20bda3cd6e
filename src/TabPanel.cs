/*
 * Turns clicks on the three tab buttons into three events that listeners answer by loading a page.
 * ShowDiscoveryView and ShowMineView activate the bar and light their own tab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// The tab bar: discovery (recommend), subscribe and mine. The tab of the page on show is lit.
/// </summary>
public class TabPanel : MonoBehaviour
{
	public VRInteractiveItem btnDiscovery;
	public VRInteractiveItem btnSubscribe;
	public VRInteractiveItem btnMine;

	public event Action OnLoadRecommend;
	public event Action OnLoadSubscribe;
	public event Action OnLoadMine;

	void Awake()
	{
		btnDiscovery.OnClick += () => { if (OnLoadRecommend != null) OnLoadRecommend(); };
		btnSubscribe.OnClick += () => { if (OnLoadSubscribe != null) OnLoadSubscribe(); };
		btnMine.OnClick += () => { if (OnLoadMine != null) OnLoadMine(); };
	}

	public void ShowDiscoveryView()
	{
		ShowWith(btnDiscovery);
	}

	public void ShowMineView()
	{
		ShowWith(btnMine);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}

	void ShowWith(VRInteractiveItem current)
	{
		gameObject.SetActive(true);
		// Each tab's Text must sit on the button's own GameObject; the current tab gets alpha 1
		// and the others 0.5, so ShowMineView dims discovery and subscribe.
		foreach (VRInteractiveItem tab in new VRInteractiveItem[] { btnDiscovery, btnSubscribe, btnMine })
			tab.GetComponent<Text>().color = new Color(1, 1, 1, tab == current ? 1f : 0.5f);
	}
}
