// Stand-in for DG.Tweening.Tween (DOTween plug-in): a plain stand-in; a tween sets its end value at once, so it is complete when made.
namespace DG.Tweening
{
    public abstract class Tween
    {
    }
}
