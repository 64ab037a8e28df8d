/*
 * Drives the settings panel's two tabs, sound and controller, by swapping the tab sprites and
 * showing one sub-panel at a time; the controller tab opens first. The back button hides
 * ui_Setting. The exit button opens a confirmation box, and its yes path flags pClientMgr, sends
 * an exit-room message and shuts the room down half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Setting : MonoBehaviour
{
    public Button m_SoundSettingBtn;
    public Button m_ControllerSettingBtn;
    public Button m_settingBackBtn;
    public Button m_exit;
    public SoundSlider m_SoundSetting;
    public ControllerSetting m_ControllerSetting;
    public Sprite m_SettingBtnOpenSpr;
    public Sprite m_SettingBtnCloseSpr;
    // Start is called before the first frame update
    void Start()
    {
        m_SoundSettingBtn.onClick.AddListener(SoundSettingBtn_Onclick);
        m_ControllerSettingBtn.onClick.AddListener(ControllerSetting_Onclick);
        m_settingBackBtn.onClick.AddListener(EixtUI_Onclick);
        m_exit.onClick.AddListener(OntuichuClick);
        // In Home mode the exit button is hidden, so the confirmation box can only be reached from
        // other modes.
        if (xj_GameManager.getMe().GetMode() == GameMode.Home)
        {
            m_exit.gameObject.SetActive(false);
        }

        OpenControllerSetting();//默认打开控制按钮
    }
    //打开声音设置界面
    private void OpenSoundSetting()
    {   //按钮表示
        //修改状态
        m_ControllerSettingBtn.image.sprite = m_SettingBtnCloseSpr;
        m_SoundSettingBtn.image.sprite = m_SettingBtnOpenSpr;
        m_ControllerSetting.gameObject.SetActive(false);
        m_SoundSetting.gameObject.SetActive(true);
    }
    //打开控制按钮位置界面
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
    //退出按钮响应
    private void EixtUI_Onclick()
    {
        ui_Setting.ShowOrHide(false);
    }

    //退出当前游戏按钮
    private void OntuichuClick()
    {
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("是否返回游戏大厅？");
        ui_messageBox1.getMe().setCallBackFunc(yes);
        ui_messageBox1.getMe().setCallBackFunc_Cancel(no);

    }
    void yes()
    {

        // The flag is set before the exit message goes out, and the shutdown comes after both.
        pClientMgr.getMe().m_uistop = true;
        pClientMsgPlayerExitPServer.getMe().SendExitRoomToServer();
        StartCoroutine(eixtroom());
    }

    IEnumerator eixtroom()
    {
        // The room shutdown runs 0.5 seconds after the exit message, not in the same frame.
        yield return new WaitForSeconds(0.5f);
        pClientRoomMgr.getMe().shutdown(true);
    }
    void no()
    {
        // Cancel only closes the box and leaves the game running.
        ui_messageBox1.ShowOrHide(false);
    }
}
