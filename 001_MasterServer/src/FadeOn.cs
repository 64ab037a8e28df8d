/*
 * On Awake, sets the FadeManager image to opaque black, fades it to clear over m_ExitFadeDuration,
 * then hides it. Without an image it shows a message instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOn : MonoBehaviour
{
    
    /// <summary>
    /// 淡入时间
    /// </summary>
    public float m_ExitFadeDuration = 1;


    private void Awake()
    {
        if (FadeManager.Instance.m_Fader == null)
        {
            ui_messageBox2.getMe().setString(" FadeOn == null");
            return;
        }

        FadeManager.Instance.m_Fader.gameObject.SetActive(true);
        FadeManager.Instance.m_Fader.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        FadeManager.Instance.FaderOn(false, m_ExitFadeDuration);

        // Invoke finds the method by its name, so renaming FadeOnOver would silently stop the
        // image being hidden.
        Invoke("FadeOnOver", m_ExitFadeDuration);
    }

    void Start()
    {
        
    }

    void Update()
    {

    }

    void FadeOnOver()
    {
        if (FadeManager.Instance.m_Fader == null)
            return;

        FadeManager.Instance.m_Fader.gameObject.SetActive(false);
    }
}
