/*
 * Holds the login flag, user id, device id and current profile in a lazily created singleton,
 * mirroring them in player prefs. InitLogin restores state from prefs when the login view is
 * enabled, and SetLoginInfo accepts state supplied by other code. Login sends credentials,
 * decrypts and parses the reply, and on success stores the user through SaveUserInfo. Logout
 * clears the fields and deletes the keys SaveUserInfo writes. GetCurrentUser rebuilds the profile
 * from those keys when only the login flag is known.
 */
using UnityEngine;
using LitJson;

public class GalnetixUserManager {
  
  /// <summary>
  /// Created on first read of Instance, so no setup call is needed before use.
  /// </summary>
  protected static GalnetixUserManager _instance = null;
  public static GalnetixUserManager Instance {
    get {
      if (_instance == null) {
        _instance = new GalnetixUserManager();
      }
      return _instance;
    }
  }

  private bool _isLogin = false;
  public bool isLogin { get { return _isLogin; } }

  private string _userId = string.Empty;
  public string userId { get { return _userId; } }

  /// <summary>
  /// Starts as the device identifier and falls back to it whenever an empty guid is supplied.
  /// </summary>
  private string _guid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
  public string guid { get { return _guid; } }

  private UserObject mCurrentUser;

  /// <summary>
  /// Does nothing unless GlobalConfig.ShowLoginView is set. A stored state of 1 means logged in,
  /// and GetCurrentUser then loads the profile from prefs; a null profile leaves the user id
  /// unchanged.
  /// </summary>
  public void InitLogin () {
    if (GlobalConfig.ShowLoginView) {
      _isLogin = (CommonUtils.GetIntPlayerPrefs ("yk_user_login_state", 0) == 1);
      mCurrentUser = GetCurrentUser ();
      if (mCurrentUser != null) {
        _userId = mCurrentUser.id;
      }
      _guid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }
  }

  /// <summary>
  /// When userInfo JSON is present, its id overrides the userId argument, and an empty resulting id
  /// clears the stored one. Nothing here is written to player prefs.
  /// </summary>
  public void SetLoginInfo (bool isLogin, string userInfo, string userId, string guid) {
    _isLogin = isLogin;
    if (!string.IsNullOrEmpty (userInfo)) {
      mCurrentUser = JsonMapper.ToObject<UserObject> (userInfo);
      userId = mCurrentUser.id;
    }
    if (!string.IsNullOrEmpty (userId)) {
      _userId = userId;
    } else {
      _userId = string.Empty;
    }
    if (!string.IsNullOrEmpty (guid)) {
      _guid = guid;
    } else {
      _guid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }
  }

  public string GetLoginUserId () {
    return userId;
  }

  /// <summary>
  /// Ignored while already logged in. A reply with code 1 and a user counts as success. Any other
  /// reply reports failure, passing on any captcha key and data the server returned. A null success
  /// string is dropped without calling either callback.
  /// </summary>
  public void Login (string passport, string password, string captchaCode, string captchaKey, LoginSuccess loginSuccess, LoginFail loginFail) {
    if (!_isLogin) {
      HttpAPIManager.LoginByPwd (passport, password, captchaCode, captchaKey, delegate (string success) {
        if (success == null) {
          return;
        }
        string plainText = HttpAPIManager.DesDecryptFromServer (success);

        HttpResponseWithResult<ResultsLoginInfo> response = JsonMapper.ToObject<HttpResponseWithResult<ResultsLoginInfo>> (plainText);
        if (response.code == 1 && response.result.user != null) {
          // 登录成功
          SaveUserInfo (response.result.user);
          if (loginSuccess != null) {
            loginSuccess (response.code, response.result.user);
          }
        } else {
          // 登录失败
          if (loginFail != null) {
            if (response.result != null) {
              loginFail (response.code, response.msg, response.result.captchaKey, response.result.captchaData);
            } else {
              loginFail (response.code, response.msg, null, null);
            }
          }
        }
      }, delegate (string error) {
        // The error body is decrypted and parsed without a result, so the captcha arguments are
        // always null on this path.
        error = HttpAPIManager.DesDecryptFromServer (error);
        // 登录失败
        HttpResponseWithoutResult response = JsonMapper.ToObject<HttpResponseWithoutResult> (error);
        if (loginFail != null) {
          loginFail (response.code, response.msg, null, null);
        }
      });
    }
  }

  /// <summary>
  /// Only acts when logged in: it persists the false state and removes each profile key that
  /// SaveUserInfo writes.
  /// </summary>
  public void Logout () {
    if (_isLogin) {
      _isLogin = false;
      SaveLoginState (_isLogin);
      _userId = string.Empty;
      mCurrentUser = null;
      
      CommonUtils.DeletePlayerPrefsKey ("yk_user_avatart_large");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_avatart");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_id");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_name");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_description");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_latestPublished");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_isRecommend");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_imUsr");
      CommonUtils.DeletePlayerPrefsKey ("yk_user_imPwd");
    }
  }

  /// <summary>
  /// Returns null when logged out. When logged in with no cached profile, it builds one from player
  /// prefs and caches it; missing keys give null strings and a false isRecommend.
  /// </summary>
  public UserObject GetCurrentUser () {
    if (_isLogin) {
      if (mCurrentUser != null) {
        return mCurrentUser;
      } else {
        mCurrentUser = new UserObject ();
        mCurrentUser.avatar_large = CommonUtils.GetStringPlayerPrefs ("yk_user_avatart_large", null);
        mCurrentUser.avatar = CommonUtils.GetStringPlayerPrefs ("yk_user_avatart", null);
        mCurrentUser.id = CommonUtils.GetStringPlayerPrefs ("yk_user_id", null);
        mCurrentUser.name = CommonUtils.GetStringPlayerPrefs ("yk_user_name", null);
        mCurrentUser.description = CommonUtils.GetStringPlayerPrefs ("yk_user_description", null);
        mCurrentUser.latestPublished = CommonUtils.GetStringPlayerPrefs ("yk_user_latestPublished", null);
        mCurrentUser.isRecommend = (CommonUtils.GetIntPlayerPrefs ("yk_user_isRecommend", 0) == 1 ? true : false);
        mCurrentUser.imUsr = CommonUtils.GetStringPlayerPrefs ("yk_user_imUsr", null);
        mCurrentUser.imPwd = CommonUtils.GetStringPlayerPrefs ("yk_user_imPwd", null);
        return mCurrentUser;
      }
    }
    return null;
  }

  /// <summary>
  /// Updates the fields first, then writes the login flag and each profile field to player prefs,
  /// storing isRecommend as 1 or 0.
  /// </summary>
  private void SaveUserInfo (UserObject user) {
    mCurrentUser = user;
    _isLogin = true;
    _userId = user.id;
    SaveLoginState (_isLogin);
    
    CommonUtils.SetStringPlayerPrefs ("yk_user_avatart_large", user.avatar_large);
    CommonUtils.SetStringPlayerPrefs ("yk_user_avatart", user.avatar);
    CommonUtils.SetStringPlayerPrefs ("yk_user_id", user.id);
    CommonUtils.SetStringPlayerPrefs ("yk_user_name", user.name);
    CommonUtils.SetStringPlayerPrefs ("yk_user_description", user.description);
    CommonUtils.SetStringPlayerPrefs ("yk_user_latestPublished", user.latestPublished);
    CommonUtils.SetIntPlayerPrefs ("yk_user_isRecommend", user.isRecommend ? 1 : 0);
    CommonUtils.SetStringPlayerPrefs ("yk_user_imUsr", user.imUsr);
    CommonUtils.SetStringPlayerPrefs ("yk_user_imPwd", user.imPwd);
  }

  /// <summary>
  /// Stored as 1 for logged in and 0 otherwise, the encoding InitLogin reads back.
  /// </summary>
  private void SaveLoginState (bool state) {
    CommonUtils.SetIntPlayerPrefs ("yk_user_login_state", (state ? 1 : 0));
  }

}
