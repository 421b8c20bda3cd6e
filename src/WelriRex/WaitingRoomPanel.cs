/*
 * Drives a VR waiting-room panel for a live room. Awake finds every child element by path and
 * wires the gaze and click handlers. ChangeLiveHouseInfo fills the texts and loads the images
 * through the image cache, then hands the room's status to getLiveHouseStatus, which chooses
 * between the countdown, the captions and the playing layout. The play, pause and back controls
 * raise the OnPlayVideo, OnPauseVideo and OnBack callbacks and swap the buttons. The static
 * GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE flag, set here by status, decides whether
 * clicking the view toggles the controls.
 */
using UnityEngine;
using UnityEngine.UI;
using GalnetixPlayer;
using System;
using System.Linq;
using PureMVC.Interfaces;
using VRStandardAssets.Utils;
using DG.Tweening;

namespace WelriRex
{
    public class WaitingRoomPanel : YKUIParent
    {
		/// <summary>
		/// Captions of up to this many lines are shown still in CaptionSmallText; longer ones
		/// scroll in CaptionText. It is also the divisor for the scroll distance in startCaption.
		/// </summary>
		private const int CAPTION_MAX_LINES = 8;
        public VRInteractiveItem btnBack;
        public VRInteractiveItem vrCollider;
        public VRInteractiveItem SingerInfo;
        public VRInteractiveItem closeDesc;
        public VRInteractiveItem ForbiddenCollider;

        public Action OnBack;
        public Action OnPlayVideo;
        public Action OnPauseVideo;

        public RawImage adverse;
        public RawImage SingerPhoto;
        public RawImage SingerIcon;

        private Text SingerName;
        private Text SingerIntroduction;
        private Text CaptionText;
        private Text CaptionSmallText;
        private Text LiveStatusText;

        private GalnetixReticle reticle;

        private GameObject MiddleInfo;
        private GameObject IntrodutionMask;
        private GameObject CountDown;
        private GameObject CertenSinger;
        private GameObject Mask;

        /// <summary>
        /// URL of the background last requested for the sphere; pic3 is only loaded again when it
        /// differs from this.
        /// </summary>
        private string currentLiveBgUrl = string.Empty;

        private Text Subtitle;
        private Text Title;
        private Text countDownText;

        private Text SingerDesc;
        private Text more;

	    public VRInteractiveItem btnPlay;
	    public VRInteractiveItem btnPause;
	    public GameObject ControlItems;

        private Image play_glow;
        private MeshRenderer BGLSphere;
        private Vector3 CaptionTextPos;
        /// <summary>
        /// Set by ChangeLiveHouseInfo when the intro is too long for the short field;
        /// SingerInfo_OnClick opens the full description only when it is true.
        /// </summary>
        private bool showMore;
        private ContentItemVO liveHouseContent;
        /// <summary>
        /// Stays -1 until getLiveHouseStatus first runs.
        /// </summary>
        private int status = -1;
        /// <summary>
        /// The one looping caption tween; it is created without auto-kill, so it survives its loops
        /// and is paused by stopCaption rather than destroyed.
        /// </summary>
        private Tweener captionTweener;

        void Awake()
        {
            // The other methods use the references found here. If a path is missing,
            // Transform.Find returns null and the GetComponent call on it throws.
            ControlItems = transform.Find("ControlItems").gameObject;
            btnBack = transform.Find("ControlItems/Notice/btnBack").GetComponent<VRInteractiveItem>();
            adverse = transform.Find("ControlItems/Advertise").GetComponent<RawImage>();
            SingerPhoto = transform.Find("ControlItems/SingerInfo/SingerPhoto").GetComponent<RawImage>();
            SingerIcon = transform.Find("ControlItems/SingerInfo/SingerIcon").GetComponent<RawImage>();
            SingerName = transform.Find("ControlItems/SingerInfo/SingerName").GetComponent<Text>();
            SingerIntroduction = transform.Find("ControlItems/SingerInfo/IntrodutionMask/SingerIntroduction").GetComponent<Text>();
            CaptionText = transform.Find("ControlItems/MiddleInfo/IntrodutionMask/CaptionText").GetComponent<Text>();
            vrCollider = transform.Find("ControlItems/vrCollider").GetComponent<VRInteractiveItem>();
            ForbiddenCollider = transform.Find("ControlItems/MiddleInfo/ForbiddenCollider").GetComponent<VRInteractiveItem>();
            reticle = FindObjectOfType<GalnetixReticle>();
            MiddleInfo = transform.Find("ControlItems/MiddleInfo").gameObject;
            CertenSinger = transform.Find("ControlItems/SingerInfo/CertenSinger").gameObject;
            CountDown = transform.Find("ControlItems/MiddleInfo/CountDown").gameObject;
            IntrodutionMask = transform.Find("ControlItems/MiddleInfo/IntrodutionMask").gameObject;
            Subtitle = transform.Find("ControlItems/WaitRoomLabel/Subtitle").GetComponent<Text>();
            Title = transform.Find("ControlItems/WaitRoomLabel/Title").GetComponent<Text>();
            btnPlay = transform.Find("ControlItems/btnPlay").GetComponent<VRInteractiveItem>();
            btnPause = transform.Find("ControlItems/btnPause").GetComponent<VRInteractiveItem>();
            countDownText = transform.Find("ControlItems/MiddleInfo/CountDown/countDownText").GetComponent<Text>();
            SingerDesc = transform.Find("ControlItems/SingerInfo/CertenSinger/SingerDesc").GetComponent<Text>();
            CaptionSmallText = transform.Find("ControlItems/MiddleInfo/CaptionSmallText").GetComponent<Text>();
            LiveStatusText = transform.Find("ControlItems/MiddleInfo/LiveStatusText").GetComponent<Text>();
            SingerInfo = transform.Find("ControlItems/SingerInfo").GetComponent<VRInteractiveItem>();
            closeDesc = transform.Find("ControlItems/SingerInfo/CertenSinger/closeDesc").GetComponent<VRInteractiveItem>();
            more = transform.Find("ControlItems/SingerInfo/more").GetComponent<Text>();
            play_glow = transform.Find("ControlItems/play-glow").GetComponent<Image>();
            BGLSphere = transform.Find("BackGroundUD/Lsphere").GetComponent<MeshRenderer>();
            Mask = transform.Find("ControlItems/MiddleInfo/Mask").gameObject;

            vrCollider.OnOver += vrCollider_OnOver;
            vrCollider.OnOut += vrCollider_OnOut;
            vrCollider.OnClick += VrCollider_OnClick;
            btnBack.OnClick += OnBackClick;
            btnPlay.OnClick += BtnClickPlay;
            btnPause.OnClick += BtnClickPause;
            SingerInfo.OnClick += SingerInfo_OnClick;
            closeDesc.OnClick += CloseDesc_OnClick;
            // Saved before any tween moves the caption; startCaption scrolls from it and HideView
            // puts the caption back to it.
            CaptionTextPos = CaptionText.transform.localPosition;
        }


        /// <summary>
        /// Collapses the full description and shows Mask again, undoing SingerInfo_OnClick.
        /// </summary>
        private void CloseDesc_OnClick()
        {
            CertenSinger.gameObject.SetActive(false);
            Mask.SetActive(true);
        }


        private void SingerInfo_OnClick()
        {
            // The report is sent on every click, even when the check below returns without opening
            // anything.
            GalnetixReportManager.ReportLiveHouseCickShow();
            // Does nothing if the description is already open or the intro fit in the short field.
            if (CertenSinger.gameObject.activeSelf || !showMore)
            {
                return;
            }
            CertenSinger.gameObject.SetActive(true);
            Mask.SetActive(false);
        }

        void VrCollider_OnClick()
        {
            // While the flag is set (countdown or ending status), clicking the view leaves the
            // controls as they are.
            if (!GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE)
            {
                if (ControlItems.gameObject.activeSelf)
                {
                    HidePanel();
                }
                else
                {
                    ShowPanel();
                }
            }
        }

        void vrCollider_OnOut()
        {
            // Cancels the delayed HidePanel scheduled by vrCollider_OnOver, so the controls stay
            // while the gaze has left this collider.
            CancelInvoke("HidePanel");
        }

        void vrCollider_OnOver()
        {
            // Hides the controls 3 seconds after the gaze lands here, unless vrCollider_OnOut
            // cancels it first.
            Invoke("HidePanel", 3);

            reticle.HideCircle();
            reticle.Show();
        }

        public void HideReticle()
        {
            reticle.Hide();
        }

        protected void BtnClickPlay()
        {
			// The callback runs before the buttons swap, so only the pause button is left showing.
			if (OnPlayVideo != null)			
				OnPlayVideo();
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(true);
        }

        protected void BtnClickPause()
        {
			if (OnPauseVideo != null)			
				OnPauseVideo();
			btnPlay.gameObject.SetActive(true);
			btnPause.gameObject.SetActive(false);
        }

        private void OnBackClick()
        {
            if (OnBack != null)
                OnBack();
			// Both buttons end up hidden after leaving, whatever state they were in.
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(false);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public void ShowView()
        {
            // Each time it is shown, the panel starts with the pause button visible and the full
            // description closed.
            gameObject.SetActive(true);
            reticle.Show();
			btnPause.gameObject.SetActive(true);
			btnPlay.gameObject.SetActive(false);
            CertenSinger.gameObject.SetActive(false);

        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public void HideView()
        {
            // The tween is paused before the position is reset. Otherwise a running tween would
            // move the caption again on its next update.
            stopCaption();
            CaptionText.transform.localPosition = CaptionTextPos;
            Invoke("HideReticle", 0.2f);
            gameObject.SetActive(false);
        }

        public void ShowPanel()
        {
            ControlItems.SetActive(true);
            reticle.Show();
        }

        public void HidePanel()
        {
            ControlItems.SetActive(false);
            // The reticle is hidden 0.2 s after the controls rather than at once.
            Invoke("HideReticle", 0.2f);
        }

        /// <summary>
        /// 展示直播房内容信息
        /// </summary>
        public void ChangeLiveHouseInfo(ContentItemVO liveHouseContent)
        {
            this.liveHouseContent = liveHouseContent;
            SingerName.text = liveHouseContent.videoTitle;
            SingerIntroduction.text = liveHouseContent.intro;

            // Needs a non-null intro. More than 3 lines or more than 40 characters counts as long:
            // "a\nb\nc\nd" splits into 4 parts and is long, while a 30-character single line is
            // not. A long intro shows "more" and turns on SingerInfo's collider, so it can be
            // tapped to open SingerDesc.
            if (liveHouseContent.intro.Split('\n').Length > 3 || liveHouseContent.intro.Length > 40)
            {
                SingerDesc.text = liveHouseContent.intro;
                more.gameObject.SetActive(true);
                showMore = true;
                SingerInfo.GetComponent<Collider>().enabled = true;
            }
            else
            {
                more.gameObject.SetActive(false);
                showMore = false;
                SingerInfo.GetComponent<Collider>().enabled = false;
            }


            Subtitle.text = liveHouseContent.subtitle;
            Title.text = liveHouseContent.videoTitle;
            // Each image uses a fixed request id (0, 1 or 2). A callback whose id does not match
            // destroys the texture it got. Otherwise it destroys the texture already shown before
            // assigning the new one, so each RawImage keeps only its latest texture.
            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(liveHouseContent.pic1, 0, (tex, requestId) =>
            {
                if (requestId != 0)
                {
                    Debug.Log("===== requestId != currentLoadImageRequestId");
                    Destroy(tex);
                    return;
                }
                if (adverse != null && adverse.texture != null)
                {
                    Destroy(adverse.texture);
                }
                if (adverse != null)
                {
                    adverse.texture = tex;
                }
            });

            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(liveHouseContent.pic2, 1, (tex, requestId) =>
            {
                if (requestId != 1)
                {
                    Debug.Log("===== requestId != currentLoadImageRequestId");
                    Destroy(tex);
                    return;
                }
                if (SingerPhoto != null && SingerPhoto.texture != null)
                {
                    Destroy(SingerPhoto.texture);
                }
                if (SingerPhoto != null)
                {
                    SingerPhoto.texture = tex;
                }
            });

            SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(liveHouseContent.icon, 2, (tex, requestId) =>
            {
                if (requestId != 2)
                {
                    Debug.Log("===== requestId != currentLoadImageRequestId");
                    Destroy(tex);
                    return;
                }
                if (SingerIcon != null && SingerIcon.texture != null)
                {
                    Destroy(SingerIcon.texture);
                }
                if (SingerIcon != null)
                {
                    SingerIcon.texture = tex;
                }
            });
            // Opening the same room again keeps the sphere's current texture and sends no request.
            // Its callback takes whatever texture arrives, with no id check.
            if (liveHouseContent.pic3 != currentLiveBgUrl)
            {
                currentLiveBgUrl = liveHouseContent.pic3;
                SingletonMono<GalnetixImageCacheManager>.Instance.LoadImageTextureFromCache(liveHouseContent.pic3, 0, (tex, requestId) =>
                {
                    if (BGLSphere != null && BGLSphere.sharedMaterial.mainTexture != null)
                    {
                        // The texture is changed on sharedMaterial, so every renderer using that
                        // material shows the new background.
                        Destroy(BGLSphere.sharedMaterial.mainTexture);
                    }

                    if (BGLSphere != null)
                    {
                        BGLSphere.sharedMaterial.mainTexture = tex;
                    }
                });
            }
            // Status is applied last, after the texts and image requests are in place.
            getLiveHouseStatus(liveHouseContent);

        }

        /// <summary>
        /// 根据视频状态展示页面
        /// </summary>

        public void getLiveHouseStatus(ContentItemVO liveHouseContent)
        {
            // Kept in the status field; statuses not listed below change nothing else on the
            // panel.
            status = liveHouseContent.liveHouseStatus;
            switch (status)
            {
                // 直播倒计时
                case ContentItemVO.LIVE_HOUSE_NOT_READY:
                    // Countdown layout: background music plays, the countdown shows and the
                    // captions are hidden. The flag stops clicks on the view from hiding the
                    // controls.
                    ApplicationFacade.Instance.SendNotification("PLAY_BGM");
                    MiddleInfo.SetActive(true);
                    IntrodutionMask.SetActive(false);
                    CaptionSmallText.gameObject.SetActive(false);
                    CountDown.SetActive(true);
                    GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE = true;
                    btnPause.gameObject.SetActive(false);
                    play_glow.gameObject.SetActive(false);
                    LiveStatusText.gameObject.SetActive(false);
                    break;
                case ContentItemVO.LIVE_HOUSE_ENDING:
                case ContentItemVO.LIVE_HOUSE_CLOSED_CAPTIONING:
                    ApplicationFacade.Instance.SendNotification("PLAY_BGM");
                    MiddleInfo.SetActive(true);
                    CountDown.SetActive(false);
                    GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE = true;
                    LiveStatusText.gameObject.SetActive(true);
                    btnPause.gameObject.SetActive(false);
                    play_glow.gameObject.SetActive(false);
                    // captions must be non-null. With 8 lines or fewer the text is shown still;
                    // with 12 lines it goes to CaptionText and startCaption(12) scrolls it.
                    string captions = liveHouseContent.captions;

					if (captions.Split('\n').Count() <= CAPTION_MAX_LINES) {
						CaptionSmallText.gameObject.SetActive (true);
						CaptionSmallText.text = captions;
						IntrodutionMask.SetActive(false);
					} else {
						CaptionSmallText.gameObject.SetActive (false);
	                    IntrodutionMask.SetActive(true);
	                    CaptionText.text = captions;
	                    startCaption(captions.Split('\n').Count());
					}
                    break;
                case ContentItemVO.LIVE_HOUSE_PLAYING:
                    // Playing layout: the middle info is hidden and the click-to-toggle behaviour
                    // is restored.
                    ApplicationFacade.Instance.SendNotification("STOP_BGM_ANIMATION");
                    GalneTixPlayerManager.PLAY_LIVE_HOUSE_COUNT_DOWN_SCENE = false;
                    MiddleInfo.SetActive(false);
                    play_glow.gameObject.SetActive(true);
                    LiveStatusText.gameObject.SetActive(false);
                    // The pause button is only brought back if the play button is not showing, so
                    // a paused state from PauseOutside or BtnClickPause is kept.
                    if (!btnPlay.gameObject.activeSelf)
                    {
                        btnPause.gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置倒计时
        /// </summary>
        public void SetCountDownTime(string t)
        {
            // The text is shown exactly as given; any time formatting is left to the caller.
            countDownText.text = t;
        }

        /// <summary>
        /// 播放暂停逻辑  提供外部调用
        /// </summary>
        public void PauseOutside()
        {
            // Raises the same callback and gives the same button state as the on-screen pause
            // button.
            if (OnPauseVideo != null)
                OnPauseVideo();
            showPauseBtn();
        }
        /// <summary>
        /// 播放继续逻辑  提供外部调用
        /// </summary>
        public void ResumeOutside()
        {
            // Mirrors BtnClickPlay for callers outside the panel.
            if (OnPlayVideo != null)
                OnPlayVideo();
			btnPlay.gameObject.SetActive(false);
			btnPause.gameObject.SetActive(true);
        }

        public void showPauseBtn()
        {
        	// Only swaps the buttons; it raises no callback.
        	btnPause.gameObject.SetActive(false);
			btnPlay.gameObject.SetActive (true);
        }
        /// <summary>
        /// 启动文字滚动动画
        /// </summary>
        public void startCaption(int lines)
        {
			// Moves the caption up by (lines + CAPTION_MAX_LINES) / CAPTION_MAX_LINES units, using
			// integer division (20 lines give 28 / 8 = 3), over one second per line. It starts
			// after a 1 s delay and loops forever, restarting from CaptionTextPos each time.
			// SetAutoKill(false) keeps the tweener alive after each loop so stopCaption can pause
			// it. A tweener from an earlier call is killed first, so only one drives the caption.
			if (captionTweener != null)
			{
				captionTweener.Kill();
			}
			captionTweener = CaptionText.GetComponent<RectTransform>().DOLocalMove(new Vector3(0, (lines + CAPTION_MAX_LINES) / CAPTION_MAX_LINES, 0) + CaptionTextPos, (float)lines).SetAutoKill(false).SetEase(Ease.Linear).SetDelay(1).SetLoops(-1);
			Debug.Log("CaptionTextPos: " + CaptionTextPos);
        }

        /// <summary>
        /// 暂停文字滚动动画
        /// </summary>
        public void stopCaption()
        {
            // Does nothing if no caption was ever started. A paused tween is never resumed here;
            // the next startCaption kills it and builds a new one.
            if (captionTweener != null)
            {
				if (captionTweener.IsPlaying()) {
					captionTweener.Pause ();
				}
            }
        }
    }
}
