/*
 * Central UI access point: it resolves or creates the root Canvas, instantiates prefabs from
 * Resources for one-off tips and overlays, and owns the cache of single-instance screens. Show and
 * hide requests go to ContextManager, which calls GetSingleUI back to get the object for a
 * context; on a server build showUI does nothing. Each tip helper creates a fresh object on every
 * call and does not track it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    /// <summary>
    /// Filled lazily by the Canvas property.
    /// </summary>
    private Transform _canvas;
    /// <summary>
    /// One object per UIType. An entry can refer to a destroyed object, which Unity's == reports as
    /// null, so GetSingleUI recreates it.
    /// </summary>
    public Dictionary<UIType, GameObject> _UIDict = new Dictionary<UIType, GameObject>();
    /// <summary>
    /// Resources paths, relative to a Resources folder and without file extension.
    /// </summary>
    private  string m_tipPrab = "Prefabs/ui/ui_tip";
    private  string m_chattipPrab = "Prefabs/ui/ui_tipChat";
    private  string m_chatBar = "Prefabs/ui/ui_ChatBar";
    private string m_tip_dataosha = "Prefabs/ui/ui_tip_dataoSha";
    private string m_tip_blackHoleTip = "Prefabs/ui/ui_BlackHoleTip";
    private string m_PlayerdeathMask = "Prefabs/ui/ui_PlayerDeathMask";
    private string m_dengjitisheng = "Prefabs/ui/SkeletonGraphic (shengji)";
    private string m_prop_tip = "Prefabs/ui/ui_proptip";
    private string m_invent = "Prefabs/ui/ui_Invent";
    private string m_4v4tip = "Prefabs/ui/4v4/ui_4v4tip";
    private string m_4v4Reload = "Prefabs/ui/4v4/reload";
    private string m_liaotiaotishi = "Prefabs/ui/ui_liaotiantishi";
    private string m_4v4evenTip = "Prefabs/ui/4v4/ui_4v4Evenskill";

    public UIManager() { }
    public GameObject GetTipObj(TipType type)
    {
        GameObject prefabs = Resources.Load<GameObject>(m_tipPrab);

        GameObject obj = GameObject.Instantiate(prefabs);
        // The prefab must carry a tipUI component, since SetType is called on it directly.
        tipUI tipui = obj.GetComponent<tipUI>();
        tipui.SetType(type);
        // SetParent without false keeps the world transform and so rescales the object against the
        // canvas; the scale is reset to 1 afterwards.
        obj.transform.SetParent(Canvas);
        obj.transform.localScale = new Vector3(1,1,1);
        return obj;
    }

    public GameObject GetPlayerDeathMask()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_PlayerdeathMask);

        GameObject obj = GameObject.Instantiate(prefabs);

        // With false the prefab keeps its local layout relative to the canvas.
        obj.transform.SetParent(Canvas, false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject GetChatTipObj()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_chattipPrab);

        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject GetTip_DaTaoSha()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_tip_dataosha);

        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject GetChatBarObj()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_chatBar);

        GameObject obj = GameObject.Instantiate(prefabs);
        // No scale reset here, so the object keeps the world scale it had before parenting.
        obj.transform.SetParent(Canvas);
        return obj;
    }

    public GameObject GetblackholeTip()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_tip_blackHoleTip);

        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas);
        return obj;
    }

    public GameObject Getdengjitisheng()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_dengjitisheng);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas);
        // Centred on the canvas after parenting.
        obj.transform.localPosition = new Vector2(0,0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject GetProptip()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_prop_tip);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas);
        obj.transform.localPosition = new Vector2(0, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }
    public GameObject GetInvent()
    {
        // Returns null in GameMode.M4v4 without loading anything, so callers must handle null.
        if (xj_GameManager.getMe().GetMode() == GameMode.M4v4)
            return null;

        GameObject prefabs = Resources.Load<GameObject>(m_invent);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas,false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject Get4v4Tip()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_4v4tip);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas, false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject Get4v4roload()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_4v4Reload);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas, false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject Getliaotiantishi()
    {
        // Returns null in GameMode.M4v4, the same as GetInvent.
        if (xj_GameManager.getMe().GetMode() == GameMode.M4v4)
            return null;
        GameObject prefabs = Resources.Load<GameObject>(m_liaotiaotishi);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas, false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }

    public GameObject Get4v4Eventip()
    {
        GameObject prefabs = Resources.Load<GameObject>(m_4v4evenTip);
        GameObject obj = GameObject.Instantiate(prefabs);
        obj.transform.SetParent(Canvas, false);
        obj.transform.localScale = new Vector3(1, 1, 1);
        return obj;
    }
    protected override void Awake()
    {
        base.Awake();
    }
    //加载一个新的界面
    //栈顶的界面失去焦点
    public GameObject showUI(BaseContext nextContext)
    {
        // On a server build no screen is created and null is returned.
        if (CommonConstants.isServer)
        {
            return null;
        }
        // Returns null when the context is already open.
        return ContextManager.getMe().Push(nextContext);
    }


    /// <summary>
    /// Only switches visibility; the entry stays in ContextManager, so the screen still counts as
    /// open and can stay the stack top. The default flag hides it.
    /// </summary>
    public void HideUITrue(BaseContext nextContext, bool flag = false)
    {
        s_UIObj curui = ContextManager.getMe().getUiByType(nextContext);
        if(curui != null)
        curui._GameObject.SetActive(flag);
    }

    public bool isShow(BaseContext nextContext)
    {
        // False when the context is not registered; otherwise whether its object is set active.
        s_UIObj curui = ContextManager.getMe().getUiByType(nextContext);
        if (curui != null)
            return curui._GameObject.active;

        return false;
    }

    //关闭一个指定的界面
    public void HideUI(BaseContext nextContext)
    {
        // Does nothing when the context is not open.
        ContextManager.getMe().PopByType(nextContext);
    }
    //关闭到栈顶
    public void HideTopUI()
    {
        ContextManager.getMe().Pop();
    }
    //生成UI，加入字典
    public GameObject GetSingleUI(UIType uiType)
    {
        // Creates the screen when there is no entry or the stored object was destroyed; otherwise
        // returns the same object, so a screen is not duplicated.
        if (!_UIDict.ContainsKey(uiType) || _UIDict[uiType] == null)
        {
            GameObject maininterface = GameObject.Instantiate(Resources.Load<GameObject>(uiType._Path));  
            maininterface.transform.SetParent(Canvas, false);
            // Named after UIType._Name, e.g. Prefabs/ui/ui_gonggao gives ui_gonggao.
            maininterface.name = uiType._Name;
            _UIDict.AddOrReplace(uiType, maininterface);
            return maininterface;
        }
        return _UIDict[uiType];

    }
    //找UI界面
    public Transform Canvas
    {
        get
        {
            // Resolved once: finds a GameObject named Canvas, creates one from the Canvas prefab
            // if none exists, and caches its transform until it is destroyed or the setter
            // replaces it.
            if (_canvas == null)
            {
                if (GameObject.Find("Canvas") == null)
                {
                    GameObject canvas = PrefabsMgr.getMe().createPrefab("Prefabs/ui/Canvas", new Vector3(0, 0, 0), Quaternion.identity);
                    canvas.transform.SetParent(null);
                    // Activated before the Find below, because GameObject.Find only returns active
                    // objects.
                    canvas.SetActive(true);
                    canvas.name = "Canvas";
                }
                _canvas = GameObject.Find("Canvas").transform;
            }

            return _canvas;
        }
        set
        {
            _canvas = value;
        }
    }
}
