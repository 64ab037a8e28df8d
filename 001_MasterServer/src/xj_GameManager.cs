/*
 * Acts as the persistent game controller that survives scene loads. It initialises the data
 * managers once in Awake. Each frame it enables or blocks local player movement according to the
 * current game mode and the active UI context, and it handles the Escape quit prompt. Pause and
 * quit callbacks send guaji or exit messages to the server and flush them at once. On resume after
 * a DaLuanDou pause, it asks the login server about the remembered room. ChangeMode must be called
 * when the mode switches, because every per-frame decision and lifecycle decision reads
 * m_CurGameMode.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class xj_GameManager : Singleton<xj_GameManager>
{
    
    //当前地图名称（用于跳转场景）
    public string m_nextMapName;

    //判断当前是否断线重连
    private bool ischonglian = false;

     /// <summary>
     /// Defaults to the first GameMode value until ChangeMode sets it.
     /// </summary>
     private GameMode m_CurGameMode;
   

    private bool is_rail_initialed_ = false;  // 数值轨道是否初始化
 
    /// <summary>
    /// Holds the room id captured when DaLuanDou is paused, so the reconnect query can send it
    /// after resume.
    /// </summary>
    private string roomid = string.Empty;

    protected override void Awake()
    {
        // base.Awake runs first so the Singleton base can register this instance before anything
        // else calls getMe.
        base.Awake();
        // Keeps this object, and therefore its Update and lifecycle callbacks, alive across scene
        // changes.
        DontDestroyOnLoad(this.gameObject);

        SetFPS();
        SetScreenOrientation();


        //初始化商城数据
        skinMgr.getMe().InitData();
        IconDataMgr.getMe().InitIconData();
        LanguageManager.getMe();
        ItemResDataMgr.getMe().Init();
        PropsManager.getMe().Init();
        pingbiziMgr.getMe();
        // Keeps the game running while unfocused.
        Application.runInBackground = true;

     

    }

    void Update()
    {
        // Runs every frame, so movement permission is reasserted continuously rather than only
        // when the UI changes.
        Limitplayermove();

		KeyExit ();
    }

    private void KeyExit()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {


            // Shows the message box, then sets its text and the two callbacks. Confirm calls
            // ExitGame; cancel only hides the box.
            ui_messageBox1.ShowOrHide(true);          
            ui_messageBox1.getMe().setString("是否退出游戏？");
           
            ui_messageBox1.getMe().setCallBackFunc(ExitGame);
           
            ui_messageBox1.getMe().setCallBackFunc_Cancel(()=> {
                ui_messageBox1.ShowOrHide(false);
            } );          


        }
    }

    public void Limitplayermove()
    {
        // Modes other than Home, DaLuanDou and M4v4 leave movement untouched. With no local player
        // yet, the method returns without changing anything.
        switch (m_CurGameMode)
        {
            case GameMode.Home:
                player Myself = PlayerMgr.getMe().getMyselfPlayer();
                if (Myself == null)
                {
                    return;
                }

                if (!ContextManager.Instance.getFixedTypes(ui_MainScene._ReloadingRoomUIContext, ui_fightRoom._ReloadingRoomUIContext,
                    ui_FadeUI._ReloadingRoomUIContext, UI_Friend._ReloadingRoomUIContext))
                {
                    Myself.CancelPlayerMoveAbility();
                }
                else
                {
                    Myself.SetPlayerMoveAbility();
                    
                }
                break;
            case GameMode.DaLuanDou:
                // DaLuanDou takes the local player from the room manager, while Home and M4v4 use
                // PlayerMgr.
                player Myself2 = pClientRoomMgr.getMe().getMySelf();
                if (Myself2 == null)
                {
                    return;
                }

                // Movement stays enabled only while getFixedTypes accepts this mode's listed UI
                // contexts; otherwise it is cancelled.
                if (!ContextManager.Instance.getFixedTypes(ui_MainScene._ReloadingRoomUIContext, ui_fightRoom._ReloadingRoomUIContext, UI_FightFriend._ReloadingRoomUIContext))
                {
                    Myself2.CancelPlayerMoveAbility();
                }
                else
                {
                    Myself2.SetPlayerMoveAbility();
                }
                break;
            case GameMode.M4v4:
                player Myself3 = PlayerMgr.getMe().getMyselfPlayer();
                if (Myself3 == null)
                {
                    return;
                }

                if (!ContextManager.Instance.getFixedTypes(ui_4v4fightRoom._ReloadingRoomUIContext, UI_Friend._ReloadingRoomUIContext))
                {
                    Myself3.CancelPlayerMoveAbility();
                }
                else
                {
                    Myself3.SetPlayerMoveAbility();
                }
                break;
        }
        
    }

    private void SetFPS()
    {
        if(CommonConstants.isServer)
        {
            // The server ticks at 20 frames per second and clients at 50.
            Application.targetFrameRate = 20;
        }
        else
        {
            //由大厅切换到大乱斗帧数修改
            Application.targetFrameRate = 50;
        }
    }

    private void SetScreenOrientation()
    {
        // Auto-rotation is limited to the two landscape orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    public GameMode GetMode()
    {
        return m_CurGameMode;
    }

    public void ChangeMode(GameMode gameMode)
    {
        m_CurGameMode = gameMode;
    }

    //游戏退到后台再回来
    void OnApplicationPause(bool isPause)
    {
        // On pause in DaLuanDou on a client, the guaji message is queued and then flushed at once
        // via loop_SendMsg, because the app may be suspended before the next send loop.
        if (isPause && Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou && !CommonConstants.isServer)
        {
            pClientMsgSendGuaJi.getMe().SendGuajiToServer(true);
            clientMsgMgr.getMe().loop_SendMsg();

            roomid = pClientRoomMgr.getMe().m_roomId;
            ischonglian = true;
        }
        else
        {
            // The flag is consumed on the first callback that misses the pause condition, normally
            // the resume. That triggers a single room check using the player id and the saved
            // roomid.
            if (ischonglian)
            {
                ischonglian = false;
                LoginServerMgr.getMe().GetIsDaLuanDouRoom(Account.getMe().getPlayId().ToString(), roomid);
            }
        }
    }

    void OnApplicationQuit()
    {
        // Each mode sends its own exit message and flushes its own message manager synchronously
        // before the process ends.
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou && !CommonConstants.isServer)
        {
            pClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
            clientMsgMgr.getMe().loop_SendMsg();
        }

        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4 && !CommonConstants.isServer)
        {
            M4v4ClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
            p4v4ClientMsgMgr.getMe().loop_SendMsg();
        }
        // The websocket manager shuts down on every quit, whatever the mode.
        MasterServer.playerwebsocketMgr.getMe().shutdown();
    }

	static OnPromptBtnback_no qq;

	public void ExitGame()
	{
		Debug.Log ("关闭游戏");
        
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}

}
