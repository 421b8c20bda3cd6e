namespace WelriRex
{
    // GalnetixNote under the name the mediators use
    public class NotificationNames : GalnetixNote
    {
    }
}
