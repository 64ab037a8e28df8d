/*
 * Scene state for the 4v4 fight room: init runs the base setup and then switches the game manager
 * into 4v4 mode, and shutdown hides the 4v4 room UI.
 */
using UnityEngine;

class M4v4Scene : BaseScene
{
    public M4v4Scene() { _sceneType = E_SceneType.e_4v4FightRoom; }

    public override void init()
    {
        base.init();

        initUI();
    }

    public override void initUI()
    {
        Singleton<xj_GameManager>.getMe().ChangeMode(GameMode.M4v4);
    }
    public override void shutdown()
    {
        ui_4v4fightRoom.ShowOrHide(false);
    }

    public override void loop()
    {
    }
}
