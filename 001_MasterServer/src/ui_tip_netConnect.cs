/*
 * Shows a waiting panel with a timeout. Each show or setString resets a static timer, and Update
 * adds frame time to it. After m_chaoshijian seconds (10 by default), Update calls the stored
 * ui_netOnError callback, hides the panel and opens ui_messageBox2 with a message. ShowOrHide and
 * setString return at once when CommonConstants.isServer is set.
 */
using UnityEngine;
using UnityEngine.UI;


public delegate void ui_netOnError();


public class ui_netConnecting : BaseUI {

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_NetConnect");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    
    public Text _messageBox;

    public float m_chaoshijian=10.0f;
    /// <summary>
    /// Static, so only the callback from the latest ShowOrHide call is kept; a hide without a
    /// callback clears it.
    /// </summary>
    public static ui_netOnError m_errorcallBack=null;
    
    public static void ShowOrHide(bool flag,ui_netOnError _errorcallBack=null)
    {
        //如果是服务器,则不需要菊花
        if (CommonConstants.isServer)
        {
            return;
        }

        if (flag == true){
            // Showing restarts the timeout from 0.
            m_timechaoshi = 0;
            m_errorcallBack = _errorcallBack;
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);

        }
        else{
            m_errorcallBack = _errorcallBack;
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }


    public static ui_netConnecting getMe()
    {
       
        GameObject go = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_netConnecting ui = go.GetComponent<ui_netConnecting>();
        return ui;
    }

    public static void setString(string str, ui_netOnError _errorcallBack = null)
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        ShowOrHide(true, _errorcallBack);
        ui_netConnecting.getMe()._messageBox.text = str;
        // Reset again after the text is set, so the full timeout counts from this call.
        m_timechaoshi = 0;
    }
    
   
   

    /// <summary>
    /// Static and shared by all instances, while the m_chaoshijian limit belongs to each instance.
    /// </summary>
    static float m_timechaoshi = 0f;
    public void Start()
    {
        
    }
    void Update()
    {
        m_timechaoshi += Time.deltaTime;
        // With the default of 10, a setString at time 0 and no later calls triggers the timeout on
        // the first frame after 10 seconds.
        if (m_timechaoshi > m_chaoshijian)
        {
            if (m_errorcallBack != null)
            {
                // The callback runs before ShowOrHide(false), which replaces m_errorcallBack with
                // null.
                m_errorcallBack();
            }
            ShowOrHide(false);
            ui_messageBox2.getMe().setString("连接超时！请重试！");
        }
    }


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    public void OnDestroy()
    {
    }
}
