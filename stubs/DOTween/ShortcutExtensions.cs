// Stand-in for DG.Tweening.ShortcutExtensions (DOTween plug-in): a plain stand-in; a move sets its end value at once; a shake lasts its time and ends where it started.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.position;
            p.x = snapping ? (float)System.Math.Round(endValue) : endValue;
            target.position = p;
            return new Tweener();
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.position;
            p.y = snapping ? (float)System.Math.Round(endValue) : endValue;
            target.position = p;
            return new Tweener();
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener { m_duration = duration };
        }
    }
}
