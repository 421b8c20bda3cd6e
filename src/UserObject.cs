// 用户信息，登录接口返回，并保存在PlayerPrefs中
public class UserObject
{
    /// <summary>
    /// All fields are public and start unset: strings null, isRecommend false, until assigned.
    /// </summary>
    public string id;
    public string avatar;
    public string avatar_large;
    public string name;
    public string description;
    public string latestPublished;
    public bool isRecommend;
    public string imUsr;
    public string imPwd;
}
