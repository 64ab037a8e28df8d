// Stand-in for DG.Tweening.TweenSettingsExtensions (DOTween plug-in): a plain stand-in; every tween but a shake is already complete, so OnComplete calls its callback at once (a shake's, when its time is up).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (action != null && t is Tweener w && w.m_duration > 0f) UnityEngine.EngineLoop.After(w.m_duration, () => action());
            else if (action != null) action();
            return t;
        }
    }
}
