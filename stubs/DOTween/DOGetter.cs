// Stand-in for DG.Tweening.Core.DOGetter/DOSetter (DOTween plug-in): the plain getter and setter delegates of DOTween.To.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
