// Stand-in for DG.Tweening.Tweener (DOTween plug-in): a plain stand-in; a tween sets its end value at once, so it is complete when made (a shake, when its time is up).
namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Tweener() { }
        internal float m_duration; // a shake's time: it completes when that is up
    }
}
