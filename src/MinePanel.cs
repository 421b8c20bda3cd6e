using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// The "Mine" tab: the user button (name and avatar, or a login prompt), history and local
/// videos.
/// </summary>
public class MinePanel : MonoBehaviour
{
	public VRInteractiveItem btnUser;
	public VRInteractiveItem btnHistory;
	public VRInteractiveItem btnLocalVideos;
	public Text userName;
	public RemoteImage avatar;

	public event Action OnUserClick;
	public event Action OnHistoryClick;
	public event Action OnLocalVideosClick;

	void Awake()
	{
		btnUser.OnClick += () => { if (OnUserClick != null) OnUserClick(); };
		btnHistory.OnClick += () => { if (OnHistoryClick != null) OnHistoryClick(); };
		btnLocalVideos.OnClick += () => { if (OnLocalVideosClick != null) OnLocalVideosClick(); };
	}

	/// <summary>
	/// A session restored at start-up sends no USER_LOGIN, so the panel reads the user itself.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		UserObject user = GalnetixUserManager.Instance.isLogin ? GalnetixUserManager.Instance.GetCurrentUser() : null;
		if (user != null)
			SetUserLogin(user.avatar, user.name);
		else
			SetUserLogout();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void SetUserLogin(string avatarUrl, string name)
	{
		userName.text = name;
		avatar.Load(avatarUrl);
	}

	public void SetUserLogout()
	{
		userName.text = "点击登录";
		avatar.Load(null);
	}
}
