/*
 * On click, asks the current scene's AdMobMgr to show a rewarded video for the Tili reward type.
 */
using Together;
using UnityEngine;
using UnityEngine.UI;

public class AdMobBtn : MonoBehaviour {

    Button m_AdMobBtn;
    public void Start()
    {
        m_AdMobBtn = GetComponent<Button>();
        m_AdMobBtn.onClick.AddListener(Show);

    }

    /// <summary>
    /// 视频广告
    /// </summary>
    private void Show()
    {

        SingletonCurScene<AdMobMgr>.getMe().Show(E_AdmobType.Tili);
    }
}
