/// <summary>
/// Callback for a successful login, carrying the code and the user.
/// </summary>
public delegate void LoginSuccess(int code, UserObject user);
