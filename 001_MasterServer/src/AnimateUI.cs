/*
 * Base for components that fire an Animator trigger named after each UI lifecycle step (enter,
 * exit, pause, resume); subclasses override any step they handle differently.
 */
using UnityEngine;

public abstract class AnimateUI : MonoBehaviour
{

    [SerializeField]
    protected Animator _animator;

    public virtual void OnEnter(BaseContext context)
    {
        _animator.SetTrigger("OnEnter");
    }

    public virtual void OnExit(BaseContext context)
    {
        _animator.SetTrigger("OnExit");
    }

    public virtual void OnPause(BaseContext context)
    {
        _animator.SetTrigger("OnPause");
    }

    public virtual void OnResume(BaseContext context)
    {
        _animator.SetTrigger("OnResume");
    }
}
