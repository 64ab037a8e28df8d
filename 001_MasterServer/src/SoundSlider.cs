using UnityEngine;
using UnityEngine.UI;
public class SoundSlider : MonoBehaviour
{
    private Slider _soundBg;
    private Slider _soundeffect;
    // Use this for initialization
    void Start()
    {
        _soundBg = transform.Find("soundBg/Slider").GetComponent<Slider>(); //第1种方式： 给其他组件添加引用路径
        _soundeffect = transform.Find("soundeffect/Slider").GetComponent<Slider>();//第1种方式： 给其他组件添加引用路径
        _soundBg.onValueChanged.AddListener(SaveBGAudioInfo);
        _soundeffect.onValueChanged.AddListener(SaveEffectAudioInfo);
        InitAudioInfo();
    }

    /// <summary>
    /// Saves the BGA udio info.保存背景音乐的设置
    /// </summary>
    /// <param name="arg">Argument.</param>
    void SaveBGAudioInfo(float arg)
    {
        AudioMgr.getMe().SetBgSoundSize(arg);
        DataMgr.getMe().SaveData();
    }
    /// <summary>
    /// Saves the effect audio info.保存音效的设置
    /// </summary>
    /// <param name="arg">Argument.</param>
    void SaveEffectAudioInfo(float arg)
    {
        AudioMgr.getMe().SetSoundSize(arg);
        DataMgr.getMe().SaveData();

    }
    /// <summary>
    /// 初始化声音设置界面
    /// </summary>
    void InitAudioInfo()
    {
        _soundBg.value = AudioMgr.getMe().m_BgSoundSize;

        _soundeffect.value = AudioMgr.getMe().m_SoundeffectSize;
    }
}
