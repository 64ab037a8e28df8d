/*
 * Defines the context key that identifies a screen, the base screen component whose lifecycle
 * hooks switch raycast blocking on its CanvasGroup, and a holder that pairs a context with its
 * spawned object. ContextManager stores s_UIObj entries keyed by BaseContext and calls these hooks
 * as screens are pushed, paused, resumed and popped.
 */
using UnityEngine;

public class BaseContext
{
    public BaseContext(UIType uiType)
    {
        _UI_Type = uiType;
    }
    public UIType _UI_Type { get; private set; }
}
public class BaseUI : MonoBehaviour
{
    protected CanvasGroup _canvasGroup;

    void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public virtual void OnEnter(BaseContext context)
    {
        // Push has already registered this context before it calls OnEnter, so this nested call
        // finds the key and returns null without pushing again.
        UIManager.getMe().showUI(context);
        if (_canvasGroup)
            _canvasGroup.blocksRaycasts = true;
    }

    public virtual void OnExit(BaseContext context)
    {
        // ContextManager removes the dictionary entry after this returns.
        DestroySelf();
        return;
    }

    public virtual void OnPause(BaseContext context)
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        if (_canvasGroup)
            _canvasGroup.blocksRaycasts = false;
    }


    public virtual void OnResume(BaseContext context)
    {
        if (_canvasGroup)
            _canvasGroup.blocksRaycasts = true;
    }



    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
public class s_UIObj
{
    public BaseContext _BaseContext;
    public GameObject _GameObject;

    public BaseUI getBaseUI() { return _GameObject.GetComponent<BaseUI>(); }
    /// <summary>
    /// Only drops the reference; the GameObject itself is not destroyed here.
    /// </summary>
    public void shutdown() { _GameObject = null; }
}
