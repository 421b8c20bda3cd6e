/*
 * Fills one card's texts and picture from a ContentItemVO and reports clicks on it. Clear empties
 * and hides the card, so a later click reports nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// One card of a card list or of the banner: title, picture, duration and counts of a
/// ContentItemVO. A click raises OnClick with the item.
/// </summary>
public class CardItem : MonoBehaviour
{
	public Text title;
	public RemoteImage thumb;
	public Text duration;
	public Text info;

	public Action<ContentItemVO> OnClick;
	public bool IsGazed
	{
		get { return GetComponent<VRInteractiveItem>().IsOver; }
	}

	private ContentItemVO data;

	void Awake()
	{
		GetComponent<VRInteractiveItem>().OnClick += () =>
		{
			// data is null after Clear, so a click on a cleared card is dropped.
			if (OnClick != null && data != null)
				OnClick(data);
		};
	}

	public void Show(ContentItemVO vo, string picture)
	{
		data = vo;
		gameObject.SetActive(true);
		title.text = vo.videoTitle;
		thumb.Load(picture);
		if (duration != null)
			duration.text = (vo.isVideo || vo.isMovie) && vo.duration > 0 ? CommonUtils.getVideoDuration(vo.duration) : "";
		if (info != null)
			info.text = Info(vo);
	}

	public void Clear()
	{
		data = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Picks the info line: nothing for local videos, a status-based line for lives with a fixed
	/// wording for any other live status, and the play count otherwise.
	/// </summary>
	static string Info(ContentItemVO vo)
	{
		if (vo.isLocalVideo)
			return "";
		if (vo.isLive)
		{
			if (vo.liveStatus == ContentItemVO.LIVE_NOT_READY)
				return vo.CountDownWording() + "开始";
			if (vo.liveStatus == ContentItemVO.LIVE_PLAYING)
				return vo.OnlineCountWording();
			if (vo.liveStatus == ContentItemVO.LIVE_PLAYBACK)
				return vo.ReplayCountWording() + "次回放";
			return "直播已结束";
		}
		return vo.PlayCountWording() + "次播放";
	}
}
