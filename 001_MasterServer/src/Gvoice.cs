/*
 * Shows the mic and speaker toggle buttons of the in-match voice chat and keeps their sprites in
 * step with the flags held by the GvoiceMgr_DaLuanDou singleton. Start paints each button from the
 * current flags, because the manager's state can outlive this panel, and then wires up the clicks.
 * Each click reads the flag, swaps the sprite, and asks the manager to open or close the device,
 * which flips the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gvoice : MonoBehaviour {

    public Button m_MicBtn;
    public Button m_SpeakerBtn;

    public Sprite m_MicOpenImg;
    public Sprite m_MicCloseImg;

    public Sprite m_SpeakerOpenImg;
    public Sprite m_SpeakerCloseImg;

    // Use this for initialization
    void Start () {

        if (GvoiceMgr_DaLuanDou.getMe().m_MicIsOpen)
        {
            m_MicBtn.image.sprite = m_MicOpenImg;
        }
        else
        {
            m_MicBtn.image.sprite = m_MicCloseImg;
        }

        if (GvoiceMgr_DaLuanDou.getMe().m_SpeakerIsOpen)
        {
            m_SpeakerBtn.image.sprite = m_SpeakerOpenImg;
        }
        else
        {
            m_SpeakerBtn.image.sprite = m_SpeakerCloseImg;
        }

        m_MicBtn.onClick.AddListener(MicBtn_OnClick);
        m_SpeakerBtn.onClick.AddListener(SpeakerBtn_OnClick);
    }

    /// <summary>
    /// The sprite is switched before the manager call, so the button shows the new state whatever
    /// code the engine call returns.
    /// </summary>
    private void MicBtn_OnClick()
    {
        if (GvoiceMgr_DaLuanDou.getMe().m_MicIsOpen)
        {
            m_MicBtn.image.sprite = m_MicCloseImg;
            GvoiceMgr_DaLuanDou.getMe().CloseMic();
        }
        else
        {
            m_MicBtn.image.sprite = m_MicOpenImg;
            GvoiceMgr_DaLuanDou.getMe().OpenMic();
        }
    }

    private void SpeakerBtn_OnClick()
    {
        if (GvoiceMgr_DaLuanDou.getMe().m_SpeakerIsOpen)
        {
            m_SpeakerBtn.image.sprite = m_SpeakerCloseImg;
            GvoiceMgr_DaLuanDou.getMe().CloseSpeaker();
        }
        else
        {
            m_SpeakerBtn.image.sprite = m_SpeakerOpenImg;
            GvoiceMgr_DaLuanDou.getMe().OpenSpeaker();
        }
    }
}
