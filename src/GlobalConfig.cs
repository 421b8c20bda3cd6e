/// <summary>
/// Process-wide settings held as mutable static fields; a value changed at run time is seen by
/// every later reader.
/// </summary>
public static class GlobalConfig
{
    public static string Platform = "2";            // HttpAPIManager.PlatForm.ANDROID
    public static string ClientVersion = "1.1.0";
    public static bool ShowLoginView = true;
    public static bool UseSwitchStream = true;
    public static bool UseSpatialAudio = false;
    public static bool VRMode_GazeControl = false;  // touchpad headset: unlock by tap/back/button
    public static bool VRPlatform_IDEALENS = false;
}
