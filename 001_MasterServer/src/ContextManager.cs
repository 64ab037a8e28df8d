/*
 * Tracks every open screen in a dictionary keyed by its context and treats the one with the
 * highest sibling index as the top of the stack. Push pauses the current top, gets or creates the
 * screen object through UIManager, records it and calls OnEnter. PopByType calls OnExit, drops the
 * entry and resumes whichever remaining screen is now highest. Each frame it activates the canvas
 * child uimask only while a UI_Zhuce, UI_denglu or UI_zhaohuimima context is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContextManager : Singleton<ContextManager>
{
    /// <summary>
    /// A Dictionary keeps no order, so stack order comes from sibling indices rather than
    /// insertion; each context can be open at most once.
    /// </summary>
    public Dictionary<BaseContext, s_UIObj> _contextStack_Ex = new Dictionary<BaseContext, s_UIObj>();


    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Picks the entry whose GameObject has the largest sibling index, e.g. indices 2, 5 and 3
    /// yield the entry at 5; returns null when nothing is open.
    /// </summary>
    public s_UIObj getTopUi()
    {
        int ii = -1;
        s_UIObj rebackui = null;
        foreach (var ui in _contextStack_Ex)
        {
            int index = ui.Value._GameObject.transform.GetSiblingIndex();
            if (ii < index)
            {
                ii = index;
                rebackui = ui.Value;
            }
        }
        return rebackui;
    }

    public s_UIObj getUiByType(BaseContext nextContext)
    {
        // Stays null when the context is not registered.
        s_UIObj oldui = null;
        if (!_contextStack_Ex.TryGetValue(nextContext, out oldui))
        {

        }
        return oldui;
    }

    /// <summary>
    /// True only when the open set is exactly the given contexts: the count starts at the number
    /// open and drops once per given context found. With only A open, {A} gives 0 and true, but {A,
    /// A} gives -1 and false.
    /// </summary>
    public bool getFixedTypes(params BaseContext[] _context)
    {
        int _count = _contextStack_Ex.Count;
        foreach (var _t in _context)
        {
            if (_contextStack_Ex.ContainsKey(_t)) _count--;
        }
        return _count == 0;
    }

    public GameObject Push(BaseContext nextContext)
    {
        // Opening an already open context changes nothing and returns null.
        if (_contextStack_Ex.ContainsKey(nextContext))
        {
            return null;
        }

        s_UIObj oldTopUI = getTopUi();
        // The top is paused only when it is a different screen with a BaseUI and the incoming
        // context is not the UI_Friend or UI_FightFriend one; those open over the top without
        // pausing it.
        if (oldTopUI != null && oldTopUI._BaseContext != nextContext && nextContext != UI_Friend._ReloadingRoomUIContext && nextContext != UI_FightFriend._ReloadingRoomUIContext && oldTopUI._GameObject.GetComponent<BaseUI>() != null)
        {
            //挂起当前界面
            oldTopUI._GameObject.GetComponent<BaseUI>().OnPause(oldTopUI._BaseContext);
            logMgr.log("当前暂停的界面是：" + oldTopUI._GameObject.GetComponent<BaseUI>());
        }

        // May return an existing cached object instead of a new one.
        GameObject go = UIManager.getMe().GetSingleUI(nextContext._UI_Type);

        s_UIObj nextui = new s_UIObj();
        nextui._BaseContext = nextContext;
        nextui._GameObject = go;
        // Registered before OnEnter, so the nested showUI call in BaseUI.OnEnter finds the key and
        // does nothing.
        _contextStack_Ex.Add(nextContext, nextui);

        go.GetComponent<BaseUI>().OnEnter(nextContext);

        logMgr.log("打开界面:" + nextContext._UI_Type._Name);

        return go;
    }

    public void PopByType(BaseContext nextContext) //关闭指定UI
    {
        s_UIObj curui = getUiByType(nextContext);
        if (curui == null) { return; }

        if (curui._GameObject.GetComponent<BaseUI>() != null)
        {
            curui._GameObject.GetComponent<BaseUI>().OnExit(curui._BaseContext);
            logMgr.log("关闭界面 : " + curui._BaseContext._UI_Type._Name);
        }

        // Removed even when the object has no BaseUI, so a closed context never stays registered.
        _contextStack_Ex.Remove(curui._BaseContext);

        if (_contextStack_Ex.Count != 0)
        {
            // The top is recomputed from the entries left; the closed screen is no longer a
            // candidate even if its object is destroyed later.
            s_UIObj uiOjb1 = getTopUi();
            if (uiOjb1._GameObject.GetComponent<BaseUI>() != null)
            {
                uiOjb1._GameObject.GetComponent<BaseUI>().OnResume(uiOjb1._BaseContext); //查询界面重新获得焦点
                logMgr.log("当前栈顶UI界面：" + uiOjb1._BaseContext._UI_Type._Name);
            }
        }
    }

    public bool Pop()
    {
        s_UIObj curui = getTopUi();
        // False only when nothing is open.
        if (curui == null)
        {
            return false;
        }

        PopByType(curui._BaseContext);

        return true;
    }

    private void Update()
    {
        // Does nothing when the canvas has no child named uimask.
        if (UIManager.getMe().Canvas.Find("uimask") == null) return;

        if (_contextStack_Ex.ContainsKey(UI_Zhuce._ReloadingRoomUIContext)
            || _contextStack_Ex.ContainsKey(UI_denglu._ReloadingRoomUIContext)
            || _contextStack_Ex.ContainsKey(UI_zhaohuimima._ReloadingRoomUIContext))
        {
            UIManager.getMe().Canvas.Find("uimask").gameObject.SetActive(true);
        }
        else
            UIManager.getMe().Canvas.Find("uimask").gameObject.SetActive(false);
    }
}
