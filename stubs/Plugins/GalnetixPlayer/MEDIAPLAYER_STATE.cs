// Stand-in for the native video player plugin's state enum.
namespace GalnetixPlayer
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        PLAYING,
        PAUSED,
        END,
        STOPPED,
        ERROR
    }
}
