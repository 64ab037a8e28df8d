// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween plug-in): a plain stand-in; every tween is already complete, so OnComplete calls its callback at once.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (action != null) action();
            return t;
        }
    }
}
