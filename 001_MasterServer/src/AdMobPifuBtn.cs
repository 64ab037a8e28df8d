/*
 * Swaps a button's image between two child objects according to a count read each frame from
 * AdMobMgr. Once that count reaches 45 the button is hidden. A click opens the ui_AdmobPifu panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdMobPifuBtn : MonoBehaviour
{
    public GameObject m_lufeiObj;
    public GameObject m_sunwukongObj;

    public Button m_button;

    int WitchCount = 0;
    /// <summary>
    /// True while the m_lufeiObj image is showing. It lets each Change method act only on a real
    /// transition instead of every frame.
    /// </summary>
    bool m_ischangelufei = false;

    void Start()
    {
        Changelufei();
        WitchCount = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.ALLWitchNum;
        m_button.onClick.AddListener(Show);
    }
    void Update()
    {
        WitchCount = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.ALLWitchNum;
        // For example, a count of 20 picks Changesunwukong and a count of 50 deactivates this
        // object. Update then stops running until something reactivates it.
        if (WitchCount < 15)
        {
            Changelufei();
        }
        else if(WitchCount >=15 && WitchCount < 45)
        {
            Changesunwukong();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void Changelufei()
    {
        // Start has already set the flag to true, so the first call of each frame returns here at
        // once.
        if (m_ischangelufei)
            return;

        m_lufeiObj.SetActive(true);
        m_sunwukongObj.SetActive(false);
        m_ischangelufei = true;
    }

    void Changesunwukong()
    {
        if (m_ischangelufei == false)
            return;

        m_lufeiObj.SetActive(false);
        m_sunwukongObj.SetActive(true);
        m_ischangelufei = false;
    }

    void Show()
    {
        ui_AdmobPifu.ShowOrHide(true);
    }
}
