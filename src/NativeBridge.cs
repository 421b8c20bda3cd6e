/// <summary>
/// State handed over by the Android launcher: EnterFromPlay is true when the app was opened straight
/// into playback, and is cleared once the back-to-home report is sent.
/// </summary>
public static class NativeBridge
{
    public static bool EnterFromPlay { get; set; }
}
