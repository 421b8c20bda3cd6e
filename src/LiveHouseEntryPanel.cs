/*
 * Shows a gaze-clickable entry for one live-house item. ShowView fills the status badge, singer
 * name, time label and icon from a ContentItemVO and starts loading its background music by URL.
 * Gazing onto the entry fades that music in over two seconds and scales the hole up. Gazing away
 * fades the music out and scales the hole back down. Every fade goes through changeVolume, which
 * keeps one fade coroutine at a time, and clicks are passed on to OnLiveHouseEntry.
 */
using System;
using UnityEngine;
using VRStandardAssets.Utils;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LiveHouseEntryPanel : MonoBehaviour
{
    public VRInteractiveItem liveHouseEntry;
	public GalnetixPlayer.GalnetixMovieCtrl mpc;
	public GameObject livePlayScene;
	public MeshRenderer ScreenRenderL,ScreenRenderR;
    public Action OnLiveHouseEntry;
	public AudioSource audioSource2D = null;
	public Text StatusLabel;
	public Text SingerName;
	public Text TimeLabel;
	public RawImage SingerIcon;
	public Sprite liveBg,repeateBg;
	public Image liveStatusBg;
	public Image subTitleBg;
	public GameObject hole;

	/// <summary>
	/// Handle of the running fade; changeVolume stops it before starting another, so two fades
	/// never fight over the volume.
	/// </summary>
	Coroutine audioCoroutine = null;

	/// <summary>
	/// Describes one fade. The constructor also writes the source's starting volume and clip, so
	/// building a node already changes the source. volumeAdd is the direction (+1 up, -1 down), and
	/// durationTime is the seconds a full 0-to-1 sweep takes.
	/// </summary>
	public struct AudioNode{
		public AudioSource audioSource;
		public float durationTime;
		public int volumeAdd;

		public AudioNode(AudioSource audioSource,AudioClip m_clip,float m_initVolume,int m_volumeAdd,float m_durationTime)
		{
			this.audioSource = audioSource;
			this.audioSource.playOnAwake = false;
			this.audioSource.volume = m_initVolume;
			this.audioSource.clip = m_clip;
			this.volumeAdd = m_volumeAdd;
			this.durationTime = m_durationTime;
		}
	}
    /// <summary>
    /// Expects the audio source at Audio2D/EntryBgSound2D under this panel's parent and the icon at
    /// Bubble_SingerIcon/SingerIcon under this panel; the icon lookup overwrites any inspector
    /// value.
    /// </summary>
    void Awake()
	{
		liveHouseEntry.OnClick += BtnLiveHouseEntry;
		audioSource2D = this.transform.parent.Find ("Audio2D/EntryBgSound2D").GetComponent<AudioSource> ();
		liveHouseEntry.OnOver += LiveHouseEntry_OnOver;
		liveHouseEntry.OnOut += LiveHouseEntry_OnOut;   
		SingerIcon = transform.Find("Bubble_SingerIcon/SingerIcon").GetComponent<RawImage>();
    }

	public void setBgMusic(string url)
	{
		StartCoroutine (loadasset (url));
	}
	/// <summary>
	/// On a download error the previous clip is kept; the request is disposed either way, and
	/// playback is not started here.
	/// </summary>
	IEnumerator loadasset(string url)
	{
		
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			audioSource2D.clip = www.audioClip;
		}
		www.Dispose ();
	}

    void LiveHouseEntry_OnOut()
    {
		if (liveHouseEntry.gameObject.activeSelf) {
			// The node first snaps the volume to 1, so an unfinished fade-in jumps to full before
			// fading down over two seconds; the fade pauses the source when it reaches 0.
			AudioNode audioNode = new AudioNode(audioSource2D,audioSource2D.clip,1,-1,2);
			this.changeVolume (audioNode);
		}
        // Scales the hole to 3.333 in 0.3 s; the gaze-over handler uses 3.7.
        hole.transform.DOScale(3.333f, 0.3f).SetEase(Ease.InOutQuad);
    }
    void LiveHouseEntry_OnOver()
    {
		if (liveHouseEntry.gameObject.activeSelf) {
			// Starts from silence and rises to full over two seconds, starting playback if the
			// source is idle.
			AudioNode audioNode = new AudioNode(audioSource2D,audioSource2D.clip,0,1,2);
			this.changeVolume (audioNode);
		}
        hole.transform.DOScale(3.7f, 0.3f).SetEase(Ease.InOutQuad);
    }



	/// <summary>
	/// Sets full volume at once with no fade; a fade already in progress is not stopped and keeps
	/// adjusting the volume.
	/// </summary>
	public void playAudio2D(){
		if (!audioSource2D.isPlaying) {
			audioSource2D.Play ();
		}
		audioSource2D.volume = 1;
	}
	/// <summary>
	/// Fades from full to silence over two seconds and then pauses, whereas stopBgm stops at once.
	/// </summary>
	public void stopAudio2D(){
		AudioNode audioNode = new AudioNode(audioSource2D,audioSource2D.clip,1,-1,2);
		this.changeVolume (audioNode);
	}

	public void stopBgm(){
		audioSource2D.Stop ();
	}
	/// <summary>
	/// Only the latest fade runs: the previous coroutine is stopped through AsyncTask before the
	/// new one is started there.
	/// </summary>
	void changeVolume(AudioNode audioNode)
	{
		if (audioCoroutine != null) {
			AsyncTask.StopCoroutineEx (audioCoroutine);
			audioCoroutine = null;
		}
		audioCoroutine = AsyncTask.StartCoroutineEx (AudioSourceVolume (audioNode));
	}


    private void BtnLiveHouseEntry()
    {
        if (OnLiveHouseEntry != null)
        {
            OnLiveHouseEntry();
        }
    }

	/// <summary>
	/// Each frame moves the volume by volumeAdd * deltaTime / durationTime. With durationTime 2 at
	/// 60 fps the step is about 0.0083, so 0 to 1 takes about 120 frames. On crossing 0 or 1 it
	/// clamps, pauses at 0, and ends. It starts playback if the source is idle, so a fade-out on a
	/// stopped source plays briefly while fading.
	/// </summary>
	IEnumerator AudioSourceVolume(AudioNode audioNode)
	{
		float volume = audioNode.audioSource.volume;
		float perSecond = 1f / audioNode.durationTime;
		if (!audioNode.audioSource.isPlaying) {
			audioNode.audioSource.Play ();
		}

		while (true) {
			volume += audioNode.volumeAdd * Time.deltaTime * perSecond;
			if (volume > 1 || volume < 0) {
				volume = Mathf.Clamp01(volume);
				audioNode.audioSource.volume = volume;
				if(volume==0){
					audioNode.audioSource.Pause ();
				}
				break;
			} else {
				audioNode.audioSource.volume = volume;
				yield return 1;
			}
		}
	}

	/// <summary>
	/// Sets _alpha on both screens' materials; Renderer.material gives each renderer its own
	/// instance, so other users of the shared material are unaffected.
	/// </summary>
	public void ShowScreen(){
		ScreenRenderL.material.SetFloat ("_alpha", 1);
		ScreenRenderR.material.SetFloat ("_alpha", 1);
	}
	public void HideScreen(){
		ScreenRenderL.material.SetFloat ("_alpha", 0);
		ScreenRenderR.material.SetFloat ("_alpha", 0);
	}

	/// <summary>
	/// Does nothing when the content or its videoID is null. Otherwise it activates the panel and
	/// entry, starts the bgm download, and picks the badge sprite by isRepeated before setting the
	/// status.
	/// </summary>
	public void ShowView(ContentItemVO liveHouseContent){
		if (liveHouseContent != null && liveHouseContent.videoID != null) {
			this.gameObject.SetActive (true);
			liveHouseEntry.gameObject.SetActive (true);
			this.setBgMusic (liveHouseContent.bgm);

			if (liveHouseContent.isRepeated) {
				liveStatusBg.sprite = repeateBg;
			} else {
				liveStatusBg.sprite = liveBg;
			}
			// Not-ready hides the status badge and shows the subtitle background. Playing and
			// ended set the label and swap the two. Any other status only clears the label and
			// leaves visibility as it was.
			switch (liveHouseContent.liveHouseStatus) {
			case ContentItemVO.LIVE_HOUSE_NOT_READY:
				liveStatusBg.gameObject.SetActive (false);
				subTitleBg.gameObject.SetActive (true);
				break;
			case ContentItemVO.LIVE_HOUSE_PLAYING:
				StatusLabel.text = liveHouseContent.isRepeated ? "正在重播" : "正在直播";
				liveStatusBg.gameObject.SetActive (true);
				subTitleBg.gameObject.SetActive (false);
				break;
			case ContentItemVO.LIVE_HOUSE_ENDING:
			case ContentItemVO.LIVE_HOUSE_CLOSED_CAPTIONING:
				StatusLabel.text = liveHouseContent.isRepeated ? "重播已结束" : "直播已结束";
				liveStatusBg.gameObject.SetActive (true);
				subTitleBg.gameObject.SetActive (false);
				break;
			default:
				StatusLabel.text = string.Empty;
				break;
			}
			// Names measured wider than 140 in SingerName's font get a fixed preferred width of
			// 150; -1 leaves the layout to use the text's own size.
			if(TextWidth.CalculateLengthOfText(liveHouseContent.name,SingerName)>140){
				SingerName.GetComponent<LayoutElement> ().preferredWidth = 150;
			}else{
				SingerName.GetComponent<LayoutElement> ().preferredWidth = -1;
			}

			SingerName.text = liveHouseContent.name;
			TimeLabel.text = liveHouseContent.subtitle;

			// A response whose requestId is not the cache manager's current id is treated as stale
			// and its texture destroyed. Otherwise the previous icon texture is destroyed before
			// the new one is assigned.
			SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(
				liveHouseContent.icon, 0,
				(Texture2D tex, int requestId) => {
				if (requestId == GalnetixImageCacheManager.currentLoadImageRequestId) {
					if (SingerIcon != null && SingerIcon.texture != null){
						Destroy (SingerIcon.texture);
					}
					if(SingerIcon!=null){
						SingerIcon.texture = tex;
					}
				} else {
					Debug.Log ("===== requestId != currentLoadImageRequestId");
					Destroy (tex);
				}
			}
			);		
		}

	}
	/// <summary>
	/// Hides only the entry item; the panel object stays active.
	/// </summary>
	public void HideView(){
		this.liveHouseEntry.gameObject.SetActive (false);
	}
}
