namespace WelriRex
{
    // GalnetixNote under the name VideoControlPanelMediator uses
    public class ProtocolString : GalnetixNote
    {
        public const string Report_PLAYTIME = REPORT_PLAYTIME;
    }
}
