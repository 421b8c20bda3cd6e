using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// The album header over its card list: name, intro and picture, with a back button.
/// </summary>
public class AlbumPanel : MonoBehaviour
{
	public Text albumName;
	public Text albumIntro;
	public RemoteImage albumPic;
	public VRInteractiveItem btnBack;

	public event Action OnBack;

	void Awake()
	{
		btnBack.OnClick += () => { if (OnBack != null) OnBack(); };
	}

	public void Refresh(ContentItemVO album)
	{
		albumName.text = album.name;
		albumIntro.text = album.intro;
		albumPic.Load(album.videoThumb);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
