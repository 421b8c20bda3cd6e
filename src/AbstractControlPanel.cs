/*
 * Base MonoBehaviour for playback control panels: nearly every member is an empty virtual hook. A
 * subclass overrides only the buttons, seek handling, titles, live and gaze views it needs, and
 * calls to hooks it does not override do nothing. Only ShowControl holds real logic: it places the
 * panel under a parent transform with a given world position, scale and rotation.
 * ComputeCurrentByPercent returns an empty string unless overridden.
 */
using UnityEngine;
using WelriRex;

public class AbstractControlPanel : MonoBehaviour
{

    public virtual void SeekClick()
    {
    }

    public virtual void StartSeekUpdate()
    {
    }

    public virtual void StopSeekUpdate()
    {
    }

    public virtual void ResetPanelState()
    {
    }

    protected virtual void UpdateSeek()
    {
    }

    public virtual void PauseOutside()
    {
    }

    public virtual void ResumeOutside()
    {
    }

    protected virtual void BtnClickPlay()
    {
    }

    protected virtual void BtnClickPause()
    {
    }

    protected virtual void BtnClickStop()
    {
    }

    protected virtual void BtnClickLast()
    {
    }

    protected virtual void BtnClickNext()
    {
    }

    public virtual void SetTitle(string t)
    {
    }

    public virtual void SetSubTitle(string t)
    {
    }

    public virtual void SetCountDownTime(string t)
    {
    }

    public virtual void SetDuration(int seconds)
    {
    }

    public virtual void SetTitleAndDuration(string t, int seconds)
    {
    }

    public virtual void ShowControlForGaze()
    {
    }

    public virtual void ShowView()
    {
    }

    public virtual void HideReticle()
    {
    }

    /// <summary>
    /// Activates the object first, then reparents it. Because localScale is assigned after
    /// SetParent, the scale is relative to the new parent. Position and rotation are set in world
    /// space, so the parenting order does not affect them.
    /// </summary>
    protected virtual void ShowControl(Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
    {

        gameObject.SetActive(true);

        transform.SetParent(parent);

        transform.position = pos;
        transform.localScale = localScale;

        // Rotation is reset to identity before Rotate, so angles do not build up across repeated
        // calls. At that point transform.rotation.z is the identity quaternion's z component, 0,
        // so angle.z is ignored. Example: angle (30, 90, 45) gives a 30 degree pitch and a 90
        // degree yaw with no roll.
        transform.rotation = Quaternion.identity;
        transform.Rotate(new Vector3(angle.x, angle.y, transform.rotation.z));
    }

    public virtual void HideView()
    {
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The base result is empty, so panels that show a time for a slider percentage override this
    /// to supply the text.
    /// </summary>
    protected virtual string ComputeCurrentByPercent(float percent)
    {
        return string.Empty;
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    //滑动条 悬停反馈
    protected virtual void sliderHoverCallBack(float percent)
    {
    }

    //滑动条 Unhover反馈
    protected virtual void sliderUnhoverCallBack()
    {
    }

    //Control面板 悬停反馈
    protected virtual void ControlPanelHoverCallBack(string name)
    {
    }

    //Control面板 Unhover反馈
    protected virtual void ControlPanelUnhoverCallBack(string name)
    {
    }

    //单个Button反馈
    protected virtual void ButtonHoverCallBack(string name)
    {
    }

    //单个Button反馈
    protected virtual void ButtonUnhoverCallBack(string name)
    {
    }

    public virtual void showCenterView(bool isLive, int liveStatus)
    {
    }

    public virtual void hideCenterView(bool isLive, int liveStatus)
    {
    }

    public virtual void hideNextBtn()
    {
    }

    public virtual void hideSeekBar()
    {
    }

    public virtual void showLiveIcon(int liveStatus)
    {
    }

    public virtual void showTopView()
    {
    }

    public virtual void hideTopView()
    {
    }

    public virtual void showLivePlaying(string duraionTime)
    {
    }

    public virtual void setLiveDurationTime()
    {
    }

    public virtual void hideLivePlaying()
    {
    }

    public virtual void showPauseBtn()
    {
    }

    public virtual void showNextVideoPanel(string videoName)
    {
    }

    public virtual void hideNextVideoPanel()
    {
    }

    public virtual void setIsMovie(bool isMovie)
    {
    }

    public virtual void addSeek()
    {
    }

    public virtual void minusSeek()
    {
    }

    public virtual void seekTo()
    {
    }

    public virtual void hideLiveIcon()
    {
    }

}
