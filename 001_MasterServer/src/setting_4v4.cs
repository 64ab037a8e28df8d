/*
 * Settings panel for a 4v4 match with two tabs, sound and controller. A tab is opened by swapping
 * the open and closed sprites on the two buttons and activating its panel; the controller tab is
 * shown on Start. The exit button asks for confirmation, and on yes the player leaves the match
 * and returns to the home scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class setting_4v4 : MonoBehaviour
{

    public Button m_SoundSettingBtn;
    public Button m_ControllerSettingBtn;

    public Button m_settingBackBtn;

	/// <summary>
	/// 退出按钮(退出游戏让你回到登录界面)
	/// </summary>
	public Button m_exit;

    public SoundSlider m_SoundSetting;
    public ControllerSetting m_ControllerSetting;

    public Sprite m_SettingBtnOpenSpr;
    public Sprite m_SettingBtnCloseSpr;

    void Start()
    {
        m_SoundSettingBtn.onClick.AddListener(SoundSettingBtn_Onclick);
        m_ControllerSettingBtn.onClick.AddListener(ControllerSetting_Onclick);
        m_settingBackBtn.onClick.AddListener(EixtUI_Onclick);

		m_exit.onClick.AddListener(OntuichuClick);

		OpenControllerSetting();
    }



    private void OpenSoundSetting()
    {
        m_ControllerSettingBtn.image.sprite = m_SettingBtnCloseSpr;
        m_SoundSettingBtn.image.sprite = m_SettingBtnOpenSpr;

        m_ControllerSetting.gameObject.SetActive(false);
        m_SoundSetting.gameObject.SetActive(true);

    }
    private void OpenControllerSetting()
    {
        m_SoundSettingBtn.image.sprite = m_SettingBtnCloseSpr;
        m_ControllerSettingBtn.image.sprite = m_SettingBtnOpenSpr;

        m_SoundSetting.gameObject.SetActive(false);
        m_ControllerSetting.gameObject.SetActive(true);
    }

    private void SoundSettingBtn_Onclick()
    {
        OpenSoundSetting();
    }

    private void ControllerSetting_Onclick()
    {
        OpenControllerSetting();
    }

    private void EixtUI_Onclick()
    {
        ui_4v4setting.ShowOrHide(false);
    }

	private void OntuichuClick()
	{
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("是否返回游戏大厅？");

        ui_messageBox1.getMe().setCallBackFunc(yes);
        ui_messageBox1.getMe().setCallBackFunc_Cancel(no);
    }

    /// <summary>
    /// Stops the UI, sends the exit notice to the match server and flushes the send queue at once,
    /// then hands the rest to the coroutine.
    /// </summary>
    private void yes()
    {
        Singleton<p4v4ClientMgr>.getMe().m_uistop = true;   // 控制ui.
        M4v4ClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
        p4v4ClientMsgMgr.getMe().loop_SendMsg();
		
        StartCoroutine(eixtroom());
    }

    /// <summary>
    /// After a half-second wait, roomid is read for the master-server exit message before shutdown
    /// is called. Then the scene changes to Home.
    /// </summary>
    IEnumerator eixtroom()
    {
        yield return new WaitForSeconds(0.5f);
        MasterServer.msg4v4PlayExit.getMe().send(Singleton<p4v4ClientMgr>.getMe().roomid.ToString());
        Singleton<p4v4ClientMgr>.getMe().shutdown(true);
        Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, null);
    }
    private void no()
    {
        ui_messageBox1.ShowOrHide(false);
    }

}
