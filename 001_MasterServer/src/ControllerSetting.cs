/*
 * Restores and edits two saved control settings from a settings panel: the controller mode
 * (sliding screen or keys) and the sniper mode (open, close or automatic). Start wires each button
 * to a handler, reads both values from DataMgr's data and replays them through the same handlers
 * the buttons use. Every handler updates the button visuals, writes the new value into
 * DataMgr.getMe().m_Data and calls SaveData at once, so the stored settings match the last choice
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ControllerSetting : MonoBehaviour {
  public Button m_SliderModeBtn;
  public Button m_KeyModeBtn;
  public GameObject SniperModeSettingobj;
  public Button m_SniperModeOpenBtn;
  public Button m_SniperModeCloseBtn;
  public Button m_SniperModeAutomaticBtn;
  // Use this for initialization
  void Start () {
    m_SliderModeBtn.onClick.AddListener(SliderModeBtn_Onclick);
    m_KeyModeBtn.onClick.AddListener(KeyModeBtn_Onclick);
    m_SniperModeOpenBtn.onClick.AddListener(SniperModeOpenBtn_Onclick);
    m_SniperModeCloseBtn.onClick.AddListener(SniperModeCloseBtn_Onclick);
    m_SniperModeAutomaticBtn.onClick.AddListener(SniperModeAutomaticBtn_Onclick);
    // The saved modes are applied through the click handlers, so Start also writes and saves the
    // same values back once.
    EControllerMode e_CurControllerMode = DataMgr.getMe().m_Data.m_ControllerMode;
    ESnipermode e_CurSnipermode         = DataMgr.getMe().m_Data.m_Sniperstate;
    // Any controller mode other than the sliding-screen value falls through to key mode.
    if (e_CurControllerMode == EControllerMode.e_SlidingSceenController)
    {
      ChangeSliderMode();
    }
    else
    { 
      ChangeKeyMode();
    }
    // Open and Close are matched explicitly; any other saved sniper value, including Automatic,
    // selects the automatic button.
    if(e_CurSnipermode== ESnipermode.e_SnipermodeOpen)
    {
      SniperModeOpenBtn_Onclick ();
    }
    else if(e_CurSnipermode == ESnipermode.e_SnipermodeClose)
    {
      SniperModeCloseBtn_Onclick ();
    }
    else
    {
      SniperModeAutomaticBtn_Onclick ();
    }

    }
  void ChangeSliderMode()
  {
    // Only the selected mode's button image object stays active; the sniper settings object is
    // shown in sliding-screen mode and hidden in key mode.
    m_KeyModeBtn.image.gameObject.SetActive(false);
    m_SliderModeBtn.image.gameObject.SetActive(true);
    SniperModeSettingobj.SetActive(true);
    DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_SlidingSceenController;

    DataMgr.getMe().SaveData();

  }
  void ChangeKeyMode()
  {
    m_KeyModeBtn.image.gameObject.SetActive(true);
    m_SliderModeBtn.image.gameObject.SetActive(false);
    SniperModeSettingobj.SetActive(false);
    DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;

    DataMgr.getMe().SaveData();

  }

  void SliderModeBtn_Onclick()
  {
    ChangeSliderMode();
  }

  void KeyModeBtn_Onclick()
  {
    ChangeKeyMode();
  }
  void SniperModeOpenBtn_Onclick()
  {
    Pitchon(m_SniperModeOpenBtn);
    Pitchoff(m_SniperModeCloseBtn);
    Pitchoff(m_SniperModeAutomaticBtn);
    DataMgr.getMe().m_Data.m_Sniperstate=ESnipermode.e_SnipermodeOpen;
    DataMgr.getMe().SaveData();
  }

  void SniperModeCloseBtn_Onclick()
  {
    Pitchoff(m_SniperModeAutomaticBtn);
    Pitchoff(m_SniperModeOpenBtn);
    Pitchon(m_SniperModeCloseBtn);
    DataMgr.getMe().m_Data.m_Sniperstate = ESnipermode.e_SnipermodeClose ;
    DataMgr.getMe().SaveData();
  }
  void SniperModeAutomaticBtn_Onclick()
  {
    Pitchoff(m_SniperModeOpenBtn);
    Pitchoff(m_SniperModeCloseBtn);
    Pitchon(m_SniperModeAutomaticBtn);
    DataMgr.getMe().m_Data.m_Sniperstate = ESnipermode.e_SnipermodeAutomatic;
    DataMgr.getMe().SaveData();
  }

  /// <summary>
  /// Marks a button as selected by setting its image and its Text to full opacity while keeping
  /// their RGB; Pitchoff dims the same two to alpha 0.3, so the three sniper buttons read as one
  /// active choice.
  /// </summary>
  void Pitchon(Button button)
  {
       button.image.color= new Color(button.image.color.r, button.image.color.g, button.image.color.b,1f);
      // GetComponentInChildren also checks the button's own GameObject and returns the first Text
      // it finds; a Text must exist for the next line to work.
      Text text = button.GetComponentInChildren<Text>();
      text.color=new Color(text.color.r, text.color.g, text.color.b, 1f);
    
  }
  void Pitchoff(Button button)
  {
      button.image.color= new Color(button.image.color.r, button.image.color.g, button.image.color.b,0.3f);
    Text text = button.GetComponentInChildren<Text>();
    text.color = new Color(text.color.r, text.color.g, text.color.b, 0.3f);
    
  }
}
