/// <summary>
/// 大乱斗战斗场景：进入时切到大乱斗模式并打开战斗界面 ui_fightRoom
/// </summary>
class fightScene : BaseScene
{
    /// <summary>
    /// Starts false; nothing in this class sets it.
    /// </summary>
    public bool m_gameOver;     // 本局已结束

    public fightScene() { _sceneType = E_SceneType.e_FightRoom; }

    public override void init()
    {
        base.init();

        initUI();
    }

    public override void initUI()
    {
        // The mode switch runs on both the server and the client; only the client goes on to show
        // ui_fightRoom.
        Singleton<xj_GameManager>.getMe().ChangeMode(GameMode.DaLuanDou);
        if (CommonConstants.isServer)
        {
            return;
        }
        ui_fightRoom.ShowOrHide(true);
    }

    public override void shutdown()
    {
        // The server never showed the fight screen, so shutdown does nothing there.
        if (CommonConstants.isServer)
        {
            return;
        }
        ui_fightRoom.ShowOrHide(false);
    }

    public override void loop()
    {
    }
}
