/*
 * Shows one shared on-screen text toast through static calls that forward to the single instance
 * registered in Awake. Each show records a ToastType, opens the PageToast page, sets the text,
 * fades the CanvasGroup in and schedules HideToast by name. Hiding fades alpha to 0 over 0.3
 * seconds and then deactivates noteGo. The recorded type lets HideLoading or HideDataFail close
 * only a toast they opened, so a later free-text message survives them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 页面或列表Loading，加载，菊花转...，文本消息提示等类似功能.
/// </summary>
public class GalnetixToast : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; every static method dereferences it, so none may run before an instance has
	/// woken.
	/// </summary>
	static GalnetixToast _instance = null;
	
	public const string TOAST_LOADING = "载入中...";

	public const string TOAST_EMPTY_DATA = "列表为空";

    public const string TOAST_DATA_FAIL = "数据获取失败，请重试";

    public const string TOAST_NET_CONNECT_FAIL = "网络连接错误，请检查网络设置";

    public const string TOAST_LOCK_SCREEN_BACK_TIP = "按返回键或点击下方解锁按钮可以退出锁定视角";

    public const string TOAST_LOCAL_VIDEO_END = "没有更多本地视频啦...";

    public const string TOAST_NOT_PERMISSION_READ_EXTERNAL_STORAGE = "本地播放功能需要获取手机存储权限，请到系统设置中进行修改。";

    public const string TOAST_PLAY_ERROR = "视频播放出错啦";

	public const float DUARATION = 2f;

    public Text txtMsg;
	public GameObject noteGo;
	
	public CanvasGroup canvasGroup; //获取Canvas.

    /// <summary>
    /// Type of the most recent show; free-text shows reset it to NONE. Example: ShowLoading then
    /// Show("x") leaves NONE, so a later HideLoading does nothing.
    /// </summary>
    private static ToastType currentType;

    private Tweener fadeOutTweener;

    public enum ToastType
    {
        NONE, LOADING, DATA_FAIL, NET_CONNECT_FAIL, DATA_EMPTY
    }

	void Awake()
	{
	    _instance = this;
        noteGo.gameObject.SetActive(false);
    }
	
	// Use this for initialization
	void Start ()
	{
	    
	}

    public static void ShowLoading()
    {
        Show(ToastType.LOADING);
    }

    public static void HideLoading()
    {
        HideByType(ToastType.LOADING);
    }

    public static void ShowDataFail()
    {
        Show(ToastType.DATA_FAIL);
    }

    public static void HideDataFail()
    {
        HideByType(ToastType.DATA_FAIL);
    }

    public static void ShowEmptyData()
    {
        Show(ToastType.DATA_EMPTY);
    }

    public static void Show(ToastType type)
    {
        // Set before the switch, so Show(NONE) matches no case and only clears the recorded type
        // without showing anything.
        currentType = type;
        switch (type)
        {
            case ToastType.LOADING:
                InternalShow(TOAST_LOADING, 5f);
                break;
            case ToastType.DATA_FAIL:
                InternalShow(TOAST_DATA_FAIL, 5f);
                break;
            case ToastType.NET_CONNECT_FAIL:
                InternalShow(TOAST_NET_CONNECT_FAIL, 15f);
                break;
            case ToastType.DATA_EMPTY:
                InternalShow(TOAST_EMPTY_DATA, DUARATION);
                break;
        }
    }

	public static void Show(string msg, float duration = DUARATION)
    {
        currentType = ToastType.NONE;
        InternalShow(msg,duration);
    }

   
    private static void InternalShow(string msg, float duration = DUARATION)
    {
        WelriRex.WelriRexPage.ShowPage<PageToast>();
        _instance.ShowToast(msg, duration);
    }

    private static void HideByType(ToastType type)
    {
        if (currentType == type)
        {
            _instance.HideToast();
        }
    }

    public static void HideAll()
    {
        _instance.HideToast();
    }

	private void ShowToast(string msg, float time = DUARATION)
	{
		txtMsg.text = msg;
	    noteGo.gameObject.SetActive(true);
	    // A fade-out still running from the earlier toast is stopped, so its end cannot close this one.
	    if (fadeOutTweener != null)
	    {
	        fadeOutTweener.Kill();
	    }
        FadeIn();
	    // Any auto-hide left from the previous toast is cancelled so it cannot cut this one short;
	    // HideToast is named as a string here, so renaming the method stops auto-hide.
	    CancelInvoke("HideToast");
        // A duration of 0 schedules nothing, leaving the toast up until HideByType or HideAll
        // runs.
        if (time != 0)
	    {
	        Invoke("HideToast", time);
	    }
	}

	public void HideToast()
	{
	    FadeOut();
	}

    private void FadeOut()
    {
        // Type captured at fade start; the completion clears the text and deactivates noteGo only
        // if no other type was shown during the 0.3-second fade.
        ToastType curType = currentType;
        fadeOutTweener = DOTween.To(() => canvasGroup.alpha, (val) => canvasGroup.alpha = val, 0, 0.3f)
           .OnComplete(()=>{
                if (curType == currentType)
	            {
		            txtMsg.text = string.Empty;
	                noteGo.gameObject.SetActive(false);
		        }
            });
    }

    private void FadeIn()
    {
        DOTween.To(() => canvasGroup.alpha, (val) => canvasGroup.alpha = val, 1, 0.3f);
    }

    // Update is called once per frame
    void Update ()
	{
	
	}
}
