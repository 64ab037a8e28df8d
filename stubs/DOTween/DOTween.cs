// Stand-in for DG.Tweening.DOTween (DOTween plug-in): a plain stand-in; a tween sets its end value at once and is complete.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            setter(endValue);
            return new Tweener();
        }
    }
}
