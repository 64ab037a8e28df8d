// Stand-in for DG.Tweening.TweenCallback (DOTween plug-in): the plain callback delegate.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
