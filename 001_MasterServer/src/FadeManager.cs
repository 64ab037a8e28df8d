/*
 * Singleton that fades a black UI Image. FaderOn activates the image, then runs an MMFade
 * coroutine toward alpha 1 when state is true or alpha 0 when false. With no image assigned it
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : Singleton<FadeManager>
{
    public Image m_Fader;


    protected override void Awake()
    {
        base.Awake();
    }

    // 启动淡入淡出协程  
    // 如果淡出，目标颜色的Alpha为1. 如果淡入，目标颜色的Alpha为0 
    public void FaderOn(bool state, float duration)
    {
        if (m_Fader != null)
        {
            m_Fader.gameObject.SetActive(true);  
            if (state)
            {
                StartCoroutine(MMFade.FadeImage(m_Fader, duration, new Color(0f, 0f, 0f, 1f)));
            }
            else
            {
                StartCoroutine(MMFade.FadeImage(m_Fader, duration, new Color(0f, 0f, 0f, 0f)));
            }
        }
    }
}
