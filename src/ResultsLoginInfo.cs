/// <summary>
/// Login reply body: the user object plus captcha key and data.
/// </summary>
public class ResultsLoginInfo
{
    public UserObject user;
    public string captchaKey;
    public string captchaData;
}
