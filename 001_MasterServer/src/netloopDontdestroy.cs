/*
 * Keeps one object alive across scene loads to pump networking: Update and LateUpdate both drain
 * the incoming queue, FixedUpdate ticks the P2P manager and login server, and Init loads data and
 * shows the server picker.
 */
using UnityEngine;
using System.Net.Sockets;

using PSERVER;
using Lidgren.Network;


// 外部联络通道
public class netloopDontdestroy : Singleton<netloopDontdestroy>
{
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(this);
    }

    void LateUpdate()
    {
        ThreadNet.Net_Func();
    }

    void Update()
    {
        ThreadNet.Net_Func();
    }

    void FixedUpdate()
    {
        masterServer_P2PMgr.getMe().loop();
        LoginServerMgr.getMe().Update();
    }

    public void Init()
    {
        DataMgr.getMe().LoadData_ServerAndLanguage();
		ui_ChooseServer.ShowOrHide(true);
    }

    public void showWechatLoginUI()
    {
    }
}
