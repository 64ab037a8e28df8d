/*
 * A platform toggle for the share panel: a click hands this button to ui_Share, which clears the
 * previous choice and shows this one's m_ChooseEffect; m_index selects the platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformBtn : MonoBehaviour
{
    public int m_index;
    public GameObject m_ChooseEffect;
    public Button m_btn;

    // Start is called before the first frame update
    void Start()
    {
        m_btn.onClick.AddListener(Onclick);
    }

    public void SetChoose()
    {
        m_ChooseEffect.gameObject.SetActive(true);
    }

    public void CancelChoose()
    {
        m_ChooseEffect.gameObject.SetActive(false);
    }

    void Onclick()
    {
        ui_Share.getMe().SetCurPlatformBtn(this);
    }
}
