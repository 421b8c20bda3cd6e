/*
 * Confirmation dialog whose OK and Cancel gaze buttons call OnLogout or OnCancel when they are
 * set; Show and Hide only toggle its active state.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using DG.Tweening;
using System;
using AVOSCloud;

public class LogoutPanel : MonoBehaviour 
{
	public VRInteractiveItem BtnOk;
	public VRInteractiveItem BtnCancel;
	public Action OnLogout;
	public Action OnCancel;

	void Start () 
	{ 
		BtnOk.OnClick += delegate {
			if (OnLogout != null) 
			{
				OnLogout();
			}
		};
		BtnCancel.OnClick += delegate {
			if (OnCancel != null) 
			{
				OnCancel();
			}
		};
	}

	public void Show()
	{
		gameObject.SetActive (true);
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
