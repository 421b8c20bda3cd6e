/*
 * Drives the in-scene control panel of a VR video player. Awake finds the child UI elements by
 * path and wires their gaze click, over and out events to handlers. Those handlers either raise
 * the panel's public Action callbacks (play, pause, seek, next, rotate/dimension) or call the
 * static GalneTixPlayerManager, report manager and ApplicationFacade notifications. Seeking
 * revolves around one shared value, seekPercent, which is written by a half-second poll of the
 * playing position, by hovering the slider and by 10-second steps, and is read by SeekClick and
 * seekTo. Show and hide methods toggle child objects and swap with the play-video menu, while
 * static flags such as PLAY_NEXT_SECENE and CLICK_NEXT_BTN decide which path runs. Timers use
 * Invoke and InvokeRepeating by method name, so renaming HideView, UpdateSeek, countDownNextVideo
 * or setLiveDurationTime silently stops them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VRStandardAssets.Utils;
using DG.Tweening;
using UnityEngine.UI;

namespace WelriRex
{
/// <summary>
/// 视频控制面板 (播放时候的控制面板)
/// </summary>
public class VideoControlPlayPanel : MonoBehaviour
{
    /// <summary>
    /// Most of these public references are overwritten in Awake by child lookups, so inspector
    /// values for them are replaced; btnStop, m_showUICollider, videoThumbImage, rotateWithCamera
    /// and VideoFormatPanel are not looked up and come only from the inspector.
    /// </summary>
    public VRInteractiveItem btnPlay;
    public VRInteractiveItem btnPause;
    public VRInteractiveItem btnStop;
    public VRInteractiveItem btnLast;
    public VRInteractiveItem btnNext;
    public VRInteractiveItem seekBarItem;
    public VRInteractiveItem controlPanelBackground;
    public VRInteractiveItem btnExit; 
    public VRInteractiveItem btnRecenter; 
    public VRInteractiveItem btnLockView; 
    public VRInteractiveItem vrCollider;
    public VRInteractiveItem btnRotateType;
    public Text textTimeFlow;
    public Text textDuration;
    public Text textTitle;
    public Text textSubTitle;
    public Text textCurrentPos;
    public Text textLive;
    public Text textCountDown;
    public Text textFinish;

    public Text liveDuration;
    public Text countDown ;
    public Text nextVideo;
    public Text msg;

    private Image i_livestatus_playback;
    private Image i_livestatus_playing;

    public GameObject currentPos;
    public GameObject play_glow;
    public GameObject m_showUICollider;
    public GameObject SeekDuration;
    public GameObject centerInfo;
    public GameObject TopInfo;
    public GameObject NextVideoPanel;
    public GameObject livePlaying;

    private List<VRInteractiveItem> buttons = new List<VRInteractiveItem>();
    private List<Sprite> btnHoverImages = new List<Sprite>();
    private List<Sprite> btnUnhoverImages = new List<Sprite>();
    public Slider seekBar;
    public Slider volumeBar;
    /// <summary>
    /// Video length in whole seconds, set by SetDuration; every seek fraction is measured against
    /// it, and a zero value makes the float divisions yield infinity or NaN rather than throw.
    /// </summary>
    public int duration;

    public MeshRenderer videoThumbImage;
    /// <summary>
    /// Fraction of duration, nominally 0 to 1, that SeekClick and seekTo send through OnSeek.
    /// </summary>
    private float seekPercent = 0;

    private VRStandardAssets.Utils.GalnetixReticle reticle ;
    private VRInteractiveItem btnBack;
    private VRInteractiveItem btnContinue;

    public RotateWithCamera rotateWithCamera; 
    public Action OnPlayVideo;
    public Action OnPauseVideo;
    public Action OnStopVideo;
    public Action OnNextVideo;
    public Action OnLastVideo;
    public Action OnHideVideoMask;
    public Action OnShowVideoMask;
    public Action OnLockView;
    public Action<float, int> OnSeek;
    public Action<int,int,int> OnRotateDimensionChange;

    /// <summary>
    /// Seconds shown on the next-video panel; counted down once per second and reset to 8 by
    /// hideNextVideoPanel.
    /// </summary>
    private int nextVideoCountDown=8;
    private bool isMovie;

    /// <summary>
    /// True while the compact seek toast is open, so further 10 s steps keep updating the toast
    /// instead of the slider until seekTo clears it.
    /// </summary>
    private bool seeking = false;
    /// <summary>
    /// While true, showPauseBtn and ResetPanelState leave the Pause button alone because the live
    /// center info occupies the panel.
    /// </summary>
    private bool isShowCenterView;
    /// <summary>
    /// Start time handed to CommonUtils.countLiveDuration on each one-second tick of
    /// setLiveDurationTime.
    /// </summary>
    string beginTime;
    public YKVideoFormatPanel VideoFormatPanel;
    /// <summary>
    /// Set through setIsMovie; ShowBtnRotateType shows the rotate-type button only when this is
    /// true.
    /// </summary>
    private bool isLocal = false;
    /// <summary>
    /// Every lookup uses an exact child path; if a child is missing, Find returns null and the
    /// chained GetComponent throws, which aborts the rest of Awake and leaves later events unwired.
    /// </summary>
    protected void Awake()
    {
        btnPlay = transform.Find("btnPlay").GetComponent<VRInteractiveItem>();
        btnPause = transform.Find("btnPause").GetComponent<VRInteractiveItem>();
        btnLast = transform.Find("btnLast").GetComponent<VRInteractiveItem>();
        btnNext = transform.Find("btnNext").GetComponent<VRInteractiveItem>();
        btnExit = transform.Find("btnExit").GetComponent<VRInteractiveItem>();
        controlPanelBackground = transform.Find("controlPanelBackground").GetComponent<VRInteractiveItem>();
        textTimeFlow = transform.Find("seekBar/textTimeFlow").GetComponent<Text>();
        textDuration = transform.Find("seekBar/textDuration").GetComponent<Text>();
        textTitle = transform.Find("TopInfo/textTitle").GetComponent<Text>();
        textSubTitle = transform.Find("TopInfo/textSubTitle").GetComponent<Text>();

        textLive = transform.Find("centerInfo/textLive").GetComponent<Text>();
        textCountDown = transform.Find("centerInfo/textCountDown").GetComponent<Text>();
        textFinish = transform.Find("centerInfo/textFinish").GetComponent<Text>();
        textCurrentPos = transform.Find("currentPos/textCurrentPos").GetComponent<Text>();
        liveDuration = transform.Find("livePlaying/liveDuration").GetComponent<Text>();
        countDown = transform.Find("NextVideoPanel/countDown").GetComponent<Text>();
        nextVideo = transform.Find("NextVideoPanel/nextVideo").GetComponent<Text>();
        btnBack = transform.Find("NextVideoPanel/ButtonBack").GetComponent<VRInteractiveItem>();
        btnContinue = transform.Find("NextVideoPanel/ButtonContinue").GetComponent<VRInteractiveItem>();

        i_livestatus_playback = transform.Find("TopInfo/textTitle/i_livestatus_playback").GetComponent<Image>();
        i_livestatus_playing = transform.Find("TopInfo/textTitle/i_livestatus_playing").GetComponent<Image>();
        msg = transform.Find("SeekDuration/msg").GetComponent<Text>();
        currentPos = transform.Find("currentPos").gameObject;
        seekBarItem = transform.Find("seekBar").GetComponent<VRInteractiveItem>();
        seekBar = transform.Find("seekBar").GetComponent<Slider>();
        volumeBar = transform.Find("volumeBar").GetComponent<Slider>();
        buttons.Add(btnPlay);
        buttons.Add(btnPause);
        buttons.Add(btnStop);
        buttons.Add(btnLast);
        buttons.Add(btnNext);
        
        // Found once for the whole scene; if no GalnetixReticle exists, this stays null and every
        // later reticle call throws.
        reticle = GameObject.FindObjectOfType<GalnetixReticle>();

        btnRecenter = transform.Find("btnRecenter").GetComponent<VRInteractiveItem>();
        btnLockView = transform.Find("btnLockView").GetComponent<VRInteractiveItem>();
        vrCollider = transform.Find("vrCollider").GetComponent<VRInteractiveItem>();
        btnRotateType = transform.Find("btnRotateType").GetComponent<VRInteractiveItem>();

        centerInfo = transform.Find("centerInfo").gameObject;
        TopInfo = transform.Find("TopInfo").gameObject;
        play_glow = transform.Find("play-glow").gameObject;
        livePlaying = transform.Find("livePlaying").gameObject;
        NextVideoPanel = transform.Find("NextVideoPanel").gameObject; 
        SeekDuration = transform.Find("SeekDuration").gameObject;

        btnBack.OnClick += OnBackClick;
        btnContinue.OnClick += OnContinueClick;
        btnPlay.OnClick += BtnClickPlay;
        btnPause.OnClick += BtnClickPause;
        // The stop button is wired to BtnExit_OnClick, which returns home, not to BtnClickStop.
        btnStop.OnClick += BtnExit_OnClick;
        btnLast.OnClick += BtnClickLast;
        btnNext.OnClick += BtnClickNext;
        // Hovering Next raises CLICK_NEXT_BTN and leaving clears it; justShowControl reads the
        // flag to decide whether to re-aim the panel.
        btnNext.OnOver += BtnNext_OnOver;
        btnNext.OnOut += BtnNext_OnOut;
        seekBarItem.OnClick += SeekClick;
        btnRecenter.OnClick += RecenterClick;
        btnRecenter.OnOver += BtnRecenter_OnOver;
        btnRecenter.OnOut += BtnRecenter_OnOut;
        vrCollider.OnOver += vrCollider_OnOver;
        vrCollider.OnOut += vrCollider_OnOut;
        vrCollider.OnClick += VrCollider_OnClick;
        btnLockView.OnClick += BtnLockView;
        btnRotateType.OnClick += BtnRotateType;
        // VideoFormatPanel is not looked up, so it must already be assigned when Awake runs.
        VideoFormatPanel.Format += RotateDimensionChange;

    }

    private void BtnLockView(){
        if(OnLockView!=null){
            OnLockView();
        }

    }

    /// <summary>
    /// Gazing at the empty collider area and clicking asks for the control panel to close, except
    /// while the live-ready scene flag is set.
    /// </summary>
    private void VrCollider_OnClick(){
        if (!GalnetixPlayer.GalneTixPlayerManager.PLAY_LIVE_READY_SCENE)
        {
            ApplicationFacade.Instance.SendNotification("HIDE_CONTROL_PLAY");
        }
    }

    private void BtnNext_OnOut()
    {
        GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN = false;
    }
    private void BtnNext_OnOver()
    {
        GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN = true;
    }
    private void BtnExit_OnClick()
    {
        GalnetixPlayer.GalneTixPlayerManager.Instance.goBackHome();
    }

    /// <summary>
    /// Hiding the panel first clears PLAY_NEXT_SECENE and resets the countdown; the manager's own
    /// countdown is then cancelled so the next video starts once, right away.
    /// </summary>
    private void OnContinueClick()
    {
        hideNextVideoPanel();
        GalnetixPlayer.GalneTixPlayerManager.Instance.cancelCountDownNextVideo();
        GalnetixPlayer.GalneTixPlayerManager.Instance.playNextVideo();
    }
    /// <summary>
    /// Stops the auto-advance without resuming, so Play is shown and Pause hidden to match a
    /// stopped state.
    /// </summary>
    public void OnBackClick()
    {
        hideNextVideoPanel();
        GalnetixPlayer.GalneTixPlayerManager.Instance.cancelCountDownNextVideo();
        btnPlay.gameObject.SetActive(true);
        btnPause.gameObject.SetActive (false);
    }
    protected void Start()
    {
    }

    /// <summary>
    /// isMovie must be stored before showBtnLockView runs, because that method reads it to decide
    /// the lock button's visibility.
    /// </summary>
    public void setIsMovie(bool isMovie,bool isLocal = false){
        this.isMovie = isMovie;
        showBtnLockView();
        this.isLocal = isLocal;
    }

    private void vrCollider_OnOut(){
        this.CancelInvoke("HideView");
    }

    /// <summary>
    /// Schedules HideView 3 s later and shows the reticle without its circle; repeated hovers queue
    /// several HideView calls, and vrCollider_OnOut cancels all pending ones by name.
    /// </summary>
    private void vrCollider_OnOver(){
        this.Invoke("HideView", 3);
        this.reticle.HideCircle();
        this.reticle.Show();
    }
    /// <summary>
    /// Hides the reticle when the gaze leaves the recenter button.
    /// </summary>
    private void BtnRecenter_OnOut(){
        reticle.Hide();
    } 
    private void BtnRecenter_OnOver(){
    }
    /// <summary>
    /// Resets the headset's forward direction through GvrViewer and reports the action.
    /// </summary>
    private void RecenterClick(){
        GvrViewer.Instance.Recenter();
        GalnetixReportManager.ReportkoovrGazeMovie("recenter");
    }
    public void SeekClick()
    { 
        // seekPercent holds whatever was set last, by hovering the bar, by a 10 s step or by the
        // playing position, so a click seeks to the hovered spot.
        if (this.OnSeek != null)
        {
            this.OnSeek(this.seekPercent, this.duration);
        }
    }
    /// <summary>
    /// 滑块滑动；
    /// </summary>
    public void StartSeekUpdate()
    {
        // Polls from now and then every 0.5 s; calling this twice stacks two pollers, and
        // StopSeekUpdate cancels both.
        this.InvokeRepeating("UpdateSeek", 0, .5f);
    }
    public void StopSeekUpdate()
    {
        this.CancelInvoke("UpdateSeek");
    }

    public void LockUIWithCamera(){
        rotateWithCamera.StartRotationWithCamera();
    }

    public void UnlockUIWithCamera(){
        rotateWithCamera.ResetRotation();
    }

    /// <summary>
    /// The player position is in milliseconds and integer-divided to whole seconds; for example,
    /// 95500 ms becomes 95 s and with duration 600 the bar becomes 0.158. A negative position is
    /// skipped, leaving the bar and seekPercent unchanged. Each tick overwrites any percent set by
    /// hovering.
    /// </summary>
    protected void UpdateSeek()
    {
        int time = GalnetixPlayer.GalneTixPlayerManager.movieCtrl.GetSeekPosition()/1000;
        if (time < 0) return;
        seekBar.value = (float)time / this.duration;
        seekPercent = seekBar.value;
        textTimeFlow.text = CommonUtils.formatTime(time);
    }
    /// <summary>
    /// 快进10s；
    /// </summary>
    public void addSeek(){
        // Steps 10 s forward from the playing position or the last step. With duration 600 and
        // seekPercent 0.5 this gives 310. A step that would pass the end is ignored, not clamped.
        float total = seekPercent*duration+10;
        if(total>duration){
            return;
        }
        seekShowToast(total);
    }

    /// <summary>
    /// 快退10s；
    /// </summary>
    public void minusSeek(){
        // Mirror of addSeek: with duration 600 and seekPercent 0.01 the total is 6 − 10 = −4, so
        // the step is ignored rather than clamped to 0.
        float total = seekPercent*duration -10;
        if(total<0){
            return;
        }

        seekShowToast(total);
    }
    /// <summary>
    /// 执行；
    /// </summary>
    public void seekTo(){
        seeking = false;
        vrCollider_OnOver();
        hideSeekToast();
        if (this.OnSeek != null)
        {
            this.OnSeek(this.seekPercent, this.duration);
        }
    }

    /// <summary>
    /// 快进；
    /// </summary>
    /// <param name="flowSeconds"></param>
    private void seekShowToast(float flowSeconds){
        vrCollider_OnOut();
        seekPercent = flowSeconds/duration;
        if(!gameObject.activeSelf || seeking ){
            seeking = true;
            showSeekToast();
            msg.text = CommonUtils.formatTime((int)flowSeconds)+"/"+CommonUtils.formatTime(duration);
            Debug.Log("msg.text: "+msg.text);
        }else{
            
            seekBar.value =seekPercent;
            textTimeFlow.text = CommonUtils.formatTime((int)flowSeconds);
        }

        
    }

    /// <summary>
    /// Same callback as the Pause button, but used when playback is paused from elsewhere; it sends
    /// no report.
    /// </summary>
    public void PauseOutside()
    {
        if (this.OnPauseVideo != null)
        {
            this.OnPauseVideo();
        }
        showPauseBtn();
    }
    /// <summary>
    /// Resumes from outside the panel and forces Play hidden and Pause shown regardless of
    /// isShowCenterView.
    /// </summary>
    public void ResumeOutside()
    {
        if (this.OnPlayVideo != null){
            this.OnPlayVideo();
        }
        btnPlay.gameObject.SetActive(false);
        btnPause.gameObject.SetActive(true);
    }
    /// <summary>
    /// Shows Play and hides Pause, except while the live center view is up, when Pause is left
    /// untouched.
    /// </summary>
    public void showPauseBtn()
    {
        if (!isShowCenterView)
        {
            btnPause.gameObject.SetActive(false);
        }
        btnPlay.gameObject.SetActive(true);
    }
    /// <summary>
    /// The report and the CLICK_NEXT_BTN reset happen only when a handler is subscribed, but the
    /// button swap happens in every case.
    /// </summary>
    protected void BtnClickPlay()
    {
        if (this.OnPlayVideo != null)
        {
            this.OnPlayVideo();
            GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN = false;
            GalnetixReportManager.ReportkoovrGazeMovie("play");
        }
        btnPlay.gameObject.SetActive(false);
        btnPause.gameObject.SetActive(true);
    }
    private void hidePanle(){
        HideView();
    }

    protected void BtnClickPause()
    {
        if (this.OnPauseVideo != null)
        {
            this.OnPauseVideo();
            GalnetixReportManager.ReportkoovrGazeMovie("pause");
        }
        btnPlay.gameObject.SetActive(true);
        btnPause.gameObject.SetActive(false);
    }
    protected void BtnClickStop()
    {
        if (this.OnStopVideo != null)
        {
            this.OnStopVideo();
            GalnetixReportManager.ReportkoovrGazeMovie("quit");
        }
    }
    protected void BtnClickLast()
    {
        if (this.OnLastVideo != null)
        {
            this.OnLastVideo();
            GalnetixReportManager.ReportkoovrGazeMovie("previous");
        }
    }
    /// <summary>
    /// Resets seekPercent, disables auto-play and marks CLICK_NEXT_BTN before raising OnNextVideo,
    /// so its handlers see these flags; with no subscriber nothing changes.
    /// </summary>
    protected void BtnClickNext()
    {
        if (this.OnNextVideo != null)
        {
            
            
            seekPercent = 0;
            GalnetixPlayer.GalneTixPlayerManager.AUTO_PLAY_NEXT_VIDEO = false;
            GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN = true;
            this.OnNextVideo();
            GalnetixReportManager.ReportkoovrGazeMovie("next");
        }
    }
    public void SetTitle(string t)
    {
        textTitle.text = t;
    }
    public void SetSubTitle(string t)
    {
        textSubTitle.text = t;
    }
    public void SetCountDownTime(string t)
    {
        textCountDown.text = t;
    }
    public void SetDuration(int seconds)
    {
        this.duration = seconds;
        textDuration.text = CommonUtils.formatTime(seconds);
    }
    public void SetTitleAndDuration(string t, int seconds)
    {
        SetTitle(t);
        SetDuration(seconds);
    }

    public void ShowView()
    {
        justShowControl();
    }

    /// <summary>
    /// OnShowVideoMask is invoked without a null check, so it needs a subscriber. When local
    /// categories are off and the content is a movie, or CLICK_NEXT_BTN is set, the panel just
    /// activates in place. Otherwise ShowControl turns it to the camera's heading.
    /// </summary>
    private void justShowControl(){
        this.OnShowVideoMask();

        Transform tra = PlatformManager.instance.getTrackingCameraTransform();
        if(!GalnetixDataManager.useLocalCategory){
            if(isMovie || GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN){
                this.gameObject.SetActive(true);
                centerInfo.SetActive(false);
            }else{
                ShowControl(this.transform.parent, Vector3.one, this.transform.localScale, tra.eulerAngles);
            }
        }else{
            ShowControl(this.transform.parent, Vector3.one, this.transform.localScale, tra.eulerAngles);

        }
        ApplicationFacade.Instance.SendNotification("HIDE_PLAY_VIDEO_MENU");
        reticle.Show();

        GalnetixReportManager.ReportkoovrGazeMovie("active");
    }


    public void HideReticle(){
        reticle.Hide();
    }
    /// <summary>
    /// Restores the playing layout: Pause visible unless the center view is shown, and Play hidden.
    /// </summary>
    public void ResetPanelState()
    {
        if (!isShowCenterView)
        {
            btnPause.gameObject.SetActive(true);
        }
        btnPlay.gameObject.SetActive(false);
    }
    /// <summary>
    /// Only the yaw of the tracking camera is applied, after resetting the parent's rotation, so
    /// the panel stays upright; camera angles (20, 90, 5) give the parent (0, 90, 0). The pos and
    /// localScale arguments are not read.
    /// </summary>
    protected void ShowControl(Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle){
        this.gameObject.SetActive(true);
        centerInfo.SetActive(false);

        parent.transform.rotation = Quaternion.identity;
        parent.transform.Rotate(new Vector3(0, angle.y, 0));
    }

    /// <summary>
    /// Ignored while the network scene or next-video scene flag is set, so queued 3 s hide timers
    /// cannot close those screens. Otherwise it drops the mask, hides the format panel, hides the
    /// reticle 0.2 s later and asks for the play-video menu.
    /// </summary>
    public void HideView() 
    {
        if (!GalnetixPlayerNetworkManager.NETWORK_SCENE && !GalnetixPlayer.GalneTixPlayerManager.PLAY_NEXT_SECENE)
        {
            this.OnHideVideoMask();

            this.Invoke("HideReticle",0.2f);
            this.gameObject.SetActive(false);
            VideoFormatPanel.HideView();
            ApplicationFacade.Instance.SendNotification("SHOW_PLAY_VIDEO_MENU");
        }
    }
    /// <summary>
    /// Truncates to whole seconds; duration 600 and percent 0.25 give 150 s before formatting.
    /// </summary>
    protected string ComputeCurrentByPercent(float percent)
    {
        return CommonUtils.formatTime((int)(this.duration * percent));
    }
    /// <summary>
    /// Hover callbacks are registered only while the panel is active and removed in OnDisable, so a
    /// hidden panel receives no slider hover.
    /// </summary>
    protected void OnEnable()
    {
        SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent(seekBar.gameObject, sliderHoverCallBack, sliderUnhoverCallBack);
    }

    protected void OnDisable()
    {
        SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent(seekBar.gameObject);
    }
    /// <summary>
    /// Stores the hovered fraction for SeekClick and places the time label over it, relative to the
    /// bar's centre. With a scaled width of 400 and percent 0.75, x = 300 − 200 = 100. It also
    /// cancels pending HideView so hovering keeps the panel open, though the next UpdateSeek tick
    /// can overwrite the fraction.
    /// </summary>
    protected void sliderHoverCallBack(float percent)
    {
        this.seekPercent = percent;
        currentPos.SetActive(true);
        textCurrentPos.text = ComputeCurrentByPercent(percent);
        float width = seekBar.GetComponent<RectTransform>().rect.width * seekBar.transform.localScale.x;
        Vector3 vec = currentPos.transform.localPosition;
        currentPos.transform.localPosition = new Vector3(width * percent - width / 2, vec.y, vec.z);
        this.CancelInvoke("HideView");
    }
    protected void sliderUnhoverCallBack(){
        currentPos.SetActive(false);
    }

    /// <summary>
    /// Shows the panel, then strips it down to the top info; showNextVideoPanel uses this layout.
    /// </summary>
    public void showTopView(){
        justShowControl();
        OnShowVideoMask();
        centerInfo.SetActive(false);
        this.seekBar.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(false);
        btnRecenter.gameObject.SetActive(false);
        play_glow.SetActive(false);
        btnPause.gameObject.SetActive(false);
        hideBtnLockView();
        HideBtnRotateType() ;
    }



    /// <summary>
    /// Restores the seek bar, Next, lock and rotate buttons and the glow, but not Play, Pause or
    /// Recenter, and then hides the panel.
    /// </summary>
    public void hideTopView(){
        seekBar.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(true);
        showBtnLockView();
        ShowBtnRotateType();
        play_glow.SetActive(true);
        HideView();
        OnHideVideoMask();
    }

    /// <summary>
    /// Leaves only the SeekDuration text visible, turning the panel into a compact toast.
    /// </summary>
    private void showSeekToast(){
        gameObject.SetActive(true);
        TopInfo.SetActive(false);
        centerInfo.SetActive(false);
        seekBar.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnPlay.gameObject.SetActive(false);
        btnRecenter.gameObject.SetActive(false);
        play_glow.SetActive(false);
        btnPause.gameObject.SetActive(false);
        SeekDuration.SetActive(true);
        btnExit.gameObject.SetActive(false);
        hideBtnLockView();
        HideBtnRotateType() ;
    }

    /// <summary>
    /// Brings back the normal control set with Pause shown and Play hidden, then hides the panel
    /// through HideView.
    /// </summary>
    private void hideSeekToast(){
        TopInfo.SetActive(true);
        this.seekBar.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(true);
        btnPause.gameObject.SetActive(true);
        btnPlay.gameObject.SetActive(false);
        play_glow.SetActive(true);
        SeekDuration.SetActive(false);
        btnExit.gameObject.SetActive(true);
        showBtnLockView();
        ShowBtnRotateType();
        HideView();
    }

    /// <summary>
    /// The lock-view button is offered only for movies.
    /// </summary>
    private void showBtnLockView(){
        if(isMovie){
            btnLockView.gameObject.SetActive(true);
        }else{
            btnLockView.gameObject.SetActive(false);
        }
    }

    private void hideBtnLockView(){
        btnLockView.gameObject.SetActive(false);
    }

    /// <summary>
    /// PLAY_NEXT_SECENE is set first so HideView calls are ignored while this panel is up; the
    /// countdown text starts at once and ticks every second.
    /// </summary>
    public void showNextVideoPanel(string videoName){
        GalnetixPlayer.GalneTixPlayerManager.PLAY_NEXT_SECENE = true;
        GalnetixPlayer.GalneTixPlayerManager.CLICK_NEXT_BTN = false;
        showTopView();
        NextVideoPanel.SetActive(true);
        nextVideo.text = videoName;
        this.InvokeRepeating("countDownNextVideo",0F,1F);

    }

    /// <summary>
    /// Shows 8 down to 1, then stops changing the text, while the repeating call keeps running
    /// until hideNextVideoPanel cancels it; it does not itself start the next video.
    /// </summary>
    private void countDownNextVideo(){
        if(nextVideoCountDown>0){
            countDown.text = nextVideoCountDown + "秒后，继续播放";
            nextVideoCountDown--;
        }

    }

    /// <summary>
    /// Resets the counter to 8 and seekPercent to 0, restores auto-play, and clears
    /// PLAY_NEXT_SECENE so HideView works again.
    /// </summary>
    public void hideNextVideoPanel(){
        btnNext.gameObject.SetActive(true);
        seekBar.gameObject.SetActive(true);
        GalnetixPlayer.GalneTixPlayerManager.PLAY_NEXT_SECENE = false;
        nextVideoCountDown = 8;
        this.seekPercent = 0;
        GalnetixPlayer.GalneTixPlayerManager.AUTO_PLAY_NEXT_VIDEO = true;
        NextVideoPanel.SetActive(false);
        this.CancelInvoke("countDownNextVideo");
    }

    /// <summary>
    /// Acts only for live content: LIVE_FORMATING shows the finish text, any other status shows the
    /// live and countdown texts, and the playback controls are hidden.
    /// </summary>
    public void showCenterView(bool isLive,int liveStatus){
        if (isLive)
        {
            isShowCenterView = true;
            centerInfo.SetActive(true);
            if (liveStatus == ContentItemVO.LIVE_FORMATING)
            {
                textLive.gameObject.SetActive(false);
                textCountDown.gameObject.SetActive(false);
                textFinish.gameObject.SetActive(true);
            }
            else 
            {
                textLive.gameObject.SetActive(true);
                textCountDown.gameObject.SetActive(true);
                textFinish.gameObject.SetActive(false);
            }
            seekBar.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
            btnPlay.gameObject.SetActive(false);
            btnRecenter.gameObject.SetActive(false);
            play_glow.SetActive(false);
        }
    }
    /// <summary>
    /// Live playback gets its seek bar back, while a live stream still playing keeps the seek bar
    /// and Next hidden; ResetPanelState then shows Pause because isShowCenterView is already false.
    /// </summary>
    public void hideCenterView(bool isLive,int liveStatus){
        if (isLive)
        {
            isShowCenterView = false;
            centerInfo.SetActive(false);
            if (liveStatus == ContentItemVO.LIVE_PLAYBACK)
            {
                this.seekBar.gameObject.SetActive(true);
            }
            else if (liveStatus == ContentItemVO.LIVE_PLAYING)
            {
                this.seekBar.gameObject.SetActive(false);
                btnNext.gameObject.SetActive(false); 
            }
            ResetPanelState();
            play_glow.SetActive(true);
        }
    }

    /// <summary>
    /// Refreshes the elapsed-time label every second from beginTime; calling this twice stacks
    /// timers, and hideLivePlaying cancels all of them.
    /// </summary>
    public void showLivePlaying(string beginTime){
        livePlaying.gameObject.SetActive(true);
        this.beginTime = beginTime;
        this.InvokeRepeating("setLiveDurationTime",0f,1f);
    }

    public void setLiveDurationTime(){
        liveDuration.text =  CommonUtils.countLiveDuration(this.beginTime);

    }

    public void hideLivePlaying(){
        this.CancelInvoke("setLiveDurationTime");
        livePlaying.gameObject.SetActive(false);

    }

    public void hideLiveIcon(){
        i_livestatus_playback.gameObject.SetActive(false);
        i_livestatus_playing.gameObject.SetActive(false);

    }
    public void hideNextBtn(){
        btnNext.gameObject.SetActive(false);
    }

    public void hideSeekBar(){
        seekBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// LIVE_PLAYBACK shows the playback icon; every other status shows the playing icon.
    /// </summary>
    public void showLiveIcon(int liveStatus){
        if( liveStatus == ContentItemVO.LIVE_PLAYBACK){
            i_livestatus_playback.gameObject.SetActive(true);
            i_livestatus_playing.gameObject.SetActive(false);
        }
        else 
        {
            i_livestatus_playing.gameObject.SetActive(true);
            i_livestatus_playback.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The rotate-type button appears only if isLocal was set through setIsMovie; the format panel
    /// is hidden before being initialised with the given values.
    /// </summary>
    public void ShowLocalView(int rotate, int dimension, int transcoding){
        ShowBtnRotateType();
        VideoFormatPanel.HideView();
        VideoFormatPanel.InitView(rotate,dimension,transcoding);
    }

    /// <summary>
    /// Toggles the format panel based on its own active state.
    /// </summary>
    public void BtnRotateType(){
        if (!VideoFormatPanel.gameObject.activeSelf){
            VideoFormatPanel.ShowView();
        }else
        {
            VideoFormatPanel.HideView();
        }
        
    }

    /// <summary>
    /// Forwards the rotate, dimension and transcoding values chosen in VideoFormatPanel to
    /// OnRotateDimensionChange.
    /// </summary>
    private void RotateDimensionChange(int r,int d,int t){
        if(OnRotateDimensionChange!=null){
            OnRotateDimensionChange(r,d,t);
        }
    }

    public void LocalVideoRecenter(){
        RecenterClick();
    }
    /// <summary>
    /// Only ever shows the button; for non-local content it leaves the current state as it is.
    /// </summary>
    public void ShowBtnRotateType() {
        if (isLocal) {
            btnRotateType.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Also hides the format panel, so it cannot stay open once its button disappears.
    /// </summary>
    public void HideBtnRotateType() {
            btnRotateType.gameObject.SetActive(false);
            VideoFormatPanel.HideView();
    }
}
}
