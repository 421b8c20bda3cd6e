// Stand-in for DOTween's Ease: the easing curves the app uses (OutQuad is the default).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad,
        InCubic,
        OutCubic
    }
}
