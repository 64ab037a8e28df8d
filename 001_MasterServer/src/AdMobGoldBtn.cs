/*
 * Drives the gold-reward ad button every frame from the gold record kept by AdMobMgr. The button
 * is enabled when no gold ad has been watched today and disabled after five. Otherwise it stays
 * locked for 30 seconds after the last watch, with a countdown shown. SetActive and SetDisActive
 * share the isactive flag, so objects are toggled only when the state actually changes.
 */
using Together;
using UnityEngine;
using UnityEngine.UI;

public class AdMobGoldBtn : MonoBehaviour
{
    public GameObject m_ShowObj;
    public GameObject m_HideObj;
    public Button m_button;
    public Text m_text;


    private bool isactive = true;

    void Start()
    {
        m_button.onClick.AddListener(Show);
    }

    void Update()
    {
        if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountGold.WitchNum == 0)
        {
            SetActive();
            return;

        }
        if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountGold.WitchNum >= 5)
        {
            SetDisActive();
            return;
        }

        int currentsceond = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountGold.Hour * 3600 + SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountGold.Minute * 60 + SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountGold.Second;
        int newsceond = System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        // A saved time of day later than now means midnight has passed since the last watch. For
        // example, saved 86390 s and now 5 s becomes 86405, a 15 s gap.
        if (newsceond < currentsceond) newsceond += 24 * 3600;

        if (newsceond - currentsceond >= 30)
        {

            SetActive();
            return;


        }

        SetDisActive();
        // Seconds left in the lock, written after SetDisActive clears the text. For example, saved
        // 100 and now 112 give 18, shown as "00:18".
        int todo = currentsceond + 30 - newsceond;
        m_text.text = "00:" + todo.ToString("00");
    }
    void SetActive()
    {
        if (isactive)
        {
            return;

        }
        m_ShowObj.SetActive(true);
        m_HideObj.SetActive(false);
        m_button.interactable = true;
        m_text.gameObject.SetActive(false);
        isactive = true;
    }

    void SetDisActive()
    {
        if (!isactive)
        {
            return;
        }
        m_ShowObj.SetActive(false);
        m_HideObj.SetActive(true);

        m_button.interactable = false;
        m_text.gameObject.SetActive(true);
        m_text.text = string.Empty;
        isactive = false;


    }



    void Show()
    {

        SingletonCurScene<AdMobMgr>.getMe().Show(E_AdmobType.Gold);

    }


}
