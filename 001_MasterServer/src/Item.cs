/*
 * One slot in the props panel. SetItem fills it from a PropsData and shows the owned count only
 * when the stored use data has a count above zero. A click picks a dialog from the prop's state.
 * An unowned prop opens the buy box for this prop. An owned prop with no effect active asks for
 * confirmation and then sends the use event. An owned prop while another effect is active warns
 * that the current effect will be cleared and, on confirm, clears it before sending.
 */
using UnityEngine;

using UnityEngine.UI;

public class Item : MonoBehaviour
{
    PropsData m_PropsData;
    public Image m_img;
    public Text m_name;
    public Text m_count;
    Button m_btn;

    void Start()
    {
        m_btn = GetComponent<Button>();
        m_btn.onClick.AddListener(onclick);
    }
    /// <summary>
    /// 是否已经拥有  未拥有道具是出现购买界面   有道具 则弹框使用道具 已使用道具则关闭该面板
    /// </summary>
    public void SetItem(PropsData data)
    {
        m_PropsData = data;
        // Resources.Load returns null for a path with no sprite, which leaves the image empty.
        m_img.sprite = Resources.Load<Sprite>(m_PropsData.imgpath);
        m_name.text = m_PropsData.name;
        if (PropsManager.getMe().ContainsItem(m_PropsData.id))
        {
            PropUseData usedata= PropsManager.getMe().GetItemUseData(m_PropsData.id);
            // m_count may be unassigned, so each branch checks it. A negative count matches
            // neither branch and leaves the label's visibility as it was.
            if (usedata != null && usedata.count > 0 && m_count!=null)
            {                
                m_count.gameObject.SetActive(true);
                m_count.text = usedata.count.ToString();
            }
            if (usedata != null && usedata.count ==0 && m_count != null)
            {
                m_count.gameObject.SetActive(false);
            }
        }
        else if (m_count != null)
        {
            m_count.gameObject.SetActive(false);
        }
    }


    void onclick()
    {
        if (!PropsManager.getMe().ContainsItem(m_PropsData.id))
        {
            //道具购买弹框
            ui_PropBuyMessBox.ShowOrHide(true);
            // The window is opened first so that getMe can find it. Setting PropsData also writes
            // the price prompt.
            ui_PropBuyMessBox.getMe().PropsData = m_PropsData;
        }
        else
        {
            if (PropsManager.getMe().CurPropType != PropType.None)
            {
                // SameAndLast is true when the clicked prop is the active one and its stored count
                // is 0, i.e. the last one is already in use; the click is then ignored.
                if (PropsManager.getMe().SameAndLast(m_PropsData.PropType))
                {
                    return;
                }
                ui_messageBox1.ShowOrHide(true);
                string str2 = LanguageManager.getMe().GetLanguage("使用", CommonConstants.LanguageType());
                str2 += LanguageManager.getMe().GetLanguage(m_PropsData.name, CommonConstants.LanguageType());
                str2 += LanguageManager.getMe().GetLanguage("将会清除当前效果,是否使用?", CommonConstants.LanguageType());
                ui_messageBox1.getMe().setString(str2);
                ui_messageBox1.getMe().setCallBackFunc(ClearBuff);
            }
            else
            {

                ui_messageBox1.ShowOrHide(true);
                string str1 = LanguageManager.getMe().GetLanguage("是否使用", CommonConstants.LanguageType());
                str1+=LanguageManager.getMe().GetLanguage(m_PropsData.name, CommonConstants.LanguageType());
                ui_messageBox1.getMe().setString(str1);
                ui_messageBox1.getMe().setCallBackFunc(SendEvent);
            }
        }
    }
    void SendEvent()
    {
        PropsManager.getMe().SendEvent(m_PropsData);
        TalkingDataPlugin.TrackEventWithLabel("道具使用", m_PropsData.name);
    }
    void ClearBuff()
    {
        // Clearing resets the current prop type to None, so SendEvent then applies the clicked
        // prop as a fresh effect.
        PropsManager.getMe().ClearEvent();//解除myplayer上的效果
        SendEvent();
    }


}
