/*
 * Collects passport, password and, when shown, a captcha in a gaze-driven login form, and passes
 * them to OnLoginClick once CheckInput passes. Show resets the fields and focus and opens the
 * virtual keyboard. The keyboard's function key moves focus from passport to password to captcha
 * and finally submits. The captcha area appears only after setCode receives both image data and a
 * key, either from the caller or from CodeRefresh's server request.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using UnityEngine.UI;
using YTapping;
using System;
using LitJson;
using DG.Tweening;
using GalnetixImageCache;
using System.Security.Cryptography.X509Certificates;
using Assets.Scripts.Core.Login;
using Assets.Scripts.Core.UI;
using AVOSCloud;

public class LoginPanel : MonoBehaviour {
    public VRInteractiveItem BtnLogin;							// 登录按钮
	public VRInteractiveItem BtnClose;							// 关闭按钮
	public VRInteractiveItem BtnRefreshCode;					// 刷新页面

	public YTextInput InputUserPassport;						// 用户名
	public YTextInput InputUserPassword;						    // 密码
	public RawImage mVerificationCode;							// 验证码
	public YTextInput InputVerification;						// 验证码输入框
	public GameObject goVerification;							// 验证码
	
	/// <summary>
	/// Snapshot of the inputs, written by CheckInput and cleared by initData on every Show.
	/// </summary>
	private string mPassport;
	private string mPassword;
	private string mCaptchaCode;		
	private string mCaptchaKey;								    // 创建captchaKey

	public Transform keyboardTransform;

	/// <summary>
	/// Arguments are passport, password, captcha text and captcha key; the key stays null until
	/// setCode succeeds.
	/// </summary>
	public Action<string, string, string, string> OnLoginClick;
	public Action OnPageClose;

	static OnRequestError vw;

    void Start ()
    {
        initView();
        initData();
    }

	void initView ()
    {
		// 初始化界面
		goVerification.SetActive(false);

		// 回调
		SingletonMono<YKeyManager>.Instance.OnKeyFunction += OnKeyFunctionClick;

        BtnLogin.OnClick += OnLoginClickHandle;
		BtnClose.OnClick += delegate
        {
			if (OnPageClose != null)
            {
				OnPageClose();
			}
		};
		BtnRefreshCode.OnClick += CodeRefresh;
	}

	void OnLoginClickHandle ()
    {
		// 登录
		if ( CheckInput () ) {
			if ( OnLoginClick != null ) {
				OnLoginClick (mPassport, mPassword, mCaptchaCode, mCaptchaKey);
			}
		}
	}

    /// <summary>
    /// From passport, focus moves to password. From password, it moves to the captcha when that
    /// field is shown, otherwise the form submits. From the captcha, the form submits. In any other
    /// state the key does nothing.
    /// </summary>
    void OnKeyFunctionClick ()
    { 
		if (InputUserPassport.isActivating)				// 用户名
        {
			InputUserPassword.ActiveInput ();
		}
		else if (InputVerification.gameObject.activeInHierarchy && InputUserPassword.isActivating)         // 密码
        {
			InputVerification.ActiveInput ();
		} else if ( !InputVerification.gameObject.activeInHierarchy && InputUserPassword.isActivating ) {                    // 登录
			OnLoginClickHandle ();
		} else if ( InputVerification.gameObject.activeInHierarchy && InputVerification.isActivating ) {					// 登录
			OnLoginClickHandle ();
		}
	}

	void initData ()
    {
		mPassport = null;
		mPassword = null;
		mCaptchaCode = null;
		mCaptchaKey = null;
	}

	/// <summary>
	/// The first empty field wins, checked in order: passport, then password, then captcha only
	/// while the captcha area is active. On failure it shows a two-second toast and leaves the
	/// stored values untouched. The captcha text is copied even when the area is hidden.
	/// </summary>
	bool CheckInput ()
    {
		String msg = null;
        if ( string.IsNullOrEmpty( InputUserPassport.text ) )
        {
            msg = "请输入用户名";
        }else if (string.IsNullOrEmpty(InputUserPassword.text))
        {
            msg = "请输入密码";
        }
        else if (goVerification.gameObject.activeSelf && string.IsNullOrEmpty(InputVerification.text))
        {
            msg = "请输入验证码";
        }
			
		if ( !string.IsNullOrEmpty( msg ) )
        {
			GalnetixToast.Show (msg, 2f);
			return false;
		}	
		
		mPassport = InputUserPassport.text;
		mPassword = InputUserPassword.text;		
		mCaptchaCode = InputVerification.text;
		return true;
	}

	/// <summary>
	/// Clears stored values, resets all three fields, focuses passport and hides the captcha before
	/// showing the keyboard and then the panel.
	/// </summary>
	public void Show ()
    {
		initData ();

		InputUserPassport.ResetStatus ();		
		InputUserPassword.ResetStatus ();
		InputVerification.ResetStatus ();
		InputUserPassport.ActiveInput ();				// 初始输入状态
		goVerification.SetActive (false);

        SingletonMono<YKeyManager>.Instance.keyboard.Show (null);
		gameObject.SetActive (true);
    }

	public void Hide ()
    {
		// Hides the keyboard only when one exists, then deactivates the panel.
		if ( SingletonMono<YKeyManager>.Instance.keyboard != null )
        {
			SingletonMono<YKeyManager>.Instance.keyboard.Hide ();
		}
        this.gameObject.SetActive( false );
	}

	void Update ()
    {

	}

	/// <summary>
	/// Returns at once if either value is empty. LoadImage replaces the 200x200 placeholder size
	/// with the decoded image's size. The old texture is destroyed and the key stored only when
	/// decoding succeeds. Malformed base64 makes Convert.FromBase64String throw after the field has
	/// been reset and the area shown.
	/// </summary>
	public void setCode (string captchaData, string captchaKey)
    {
		if ( string.IsNullOrEmpty( captchaData ) || string.IsNullOrEmpty( captchaKey ) )
        {
			return;
		}

		InputVerification.ResetStatus ();

		if (goVerification.activeSelf == false)
        {
			goVerification.SetActive (true);
		}

		byte[] imageData = Convert.FromBase64String (captchaData);
		Texture2D captchaTexture = new Texture2D (200, 200);
		
		if (captchaTexture.LoadImage (imageData))
        {
			if (mVerificationCode.texture != null)
            {
				GameObject.Destroy(mVerificationCode.texture);
			}
			mVerificationCode.texture = captchaTexture;
			mCaptchaKey = captchaKey;
		}
	}

	/// <summary>
	/// Requests a new captcha. The response is decrypted with HttpAPIManager.DesDecryptFromServer,
	/// mapped from JSON and handed to setCode when it carries a result. Empty responses are
	/// ignored, and failures show a two-second toast.
	/// </summary>
	void CodeRefresh ()
    {
		OnRequestDone onUpdateSuccess = delegate ( string result ) {
			if ( string.IsNullOrEmpty( result ) ) {
				return;
			}

			HttpResponseWithResult<ResultsCaptcha> captchaDataResult = JsonMapper.ToObject<HttpResponseWithResult<ResultsCaptcha>> ( HttpAPIManager.DesDecryptFromServer( result ) );
	
			if ( captchaDataResult.result != null ) {
				setCode ( captchaDataResult.result.captchaData, captchaDataResult.result.captchaKey );
			}
		};

		OnRequestError onUpdateError = delegate ( string str ) {
			GalnetixToast.Show ( "获取验证码失败", 2f );
		};

		HttpAPIManager.RefreshCaptcha ( onUpdateSuccess, onUpdateError );
	}
}
