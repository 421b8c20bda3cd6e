/// <summary>
/// Callback for a failed login: code, message, captcha key and data.
/// </summary>
public delegate void LoginFail(int code, string msg, string captchaKey, string captchaData);
