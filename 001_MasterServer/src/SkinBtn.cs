/*
 * A skin entry in the skin list. SetSkin stores its SkinData and draws the head icon for the color
 * saved for that skin, masking skins still in state None. A click makes it ui_Skin's current
 * button, restores the previous button's normal look, records its id as the selected skin and
 * refreshes the skin UI.
 */
using UnityEngine;
using UnityEngine.UI;
class SkinBtn : MonoBehaviour
{
    public Button skinBtn;
    public Image m_SkinImage;
    public Image m_SkinImage_Choose;
    public Image m_SkinMask;
    [HideInInspector]
    public SkinData m_SkinData = null;
    // Use this for initialization

    void Start()
    {
        skinBtn.onClick.AddListener(OnClick);
    }

    public void SetSkin(SkinData skin)
    {
        m_SkinData = skin;
        SetSkinBtnUI();
    }

    void SetSkinBtnUI()
    {

        // The color map is read with the indexer, so every skin shown needs an entry under its id
        // string; a missing key throws.
        int colorIndex = DataMgr.getMe().m_Data.m_Skin_ColorMap[m_SkinData.id.ToString()];
        // The saved number is a position, which GetHeadIcon turns into a color name through the
        // skin's color list.
        string iconPath = skinMgr.getMe().GetHeadIcon(m_SkinData.skinName, colorIndex);

        Sprite spr = Resources.Load<Sprite>(iconPath);
        m_SkinImage.sprite = spr;
        m_SkinImage_Choose.sprite = spr;


        // None keeps the mask on; bought and worn skins hide it. Any other value leaves the mask
        // as it was.
        switch (m_SkinData.SkinState)
        {
            case SkinState.None:
                m_SkinMask.gameObject.SetActive(true);
                break;
            case SkinState.e_GouMai:
                m_SkinMask.gameObject.SetActive(false);
                break;
            case SkinState.e_ChuanDai:
                m_SkinMask.gameObject.SetActive(false);
                break;
        }
    }

    public void ChooseSkin()
    {
        // The chosen look hides the normal button images and shows the parent of the Choose image
        // instead.
        skinBtn.image.enabled = false;
        m_SkinImage.enabled = false;
        m_SkinMask.enabled = false;
        m_SkinImage_Choose.transform.parent.gameObject.SetActive(true);
    }

    public void ExitChooseSkin()
    {
        skinBtn.image.enabled = true;
        m_SkinImage.enabled = true;
        m_SkinMask.enabled = true;
        m_SkinImage_Choose.transform.parent.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        // Only one button is chosen at a time: the previous one is reset before this one takes its
        // place.
        if (ui_Skin.getMe().m_curSkinBtn != null)
        {
            ui_Skin.getMe().m_curSkinBtn.ExitChooseSkin();
        }
        ui_Skin.getMe().m_curSkinBtn = this;

        ChooseSkin();
        DataMgr.getMe().m_Data.m_SelectSkinBorderIndex = m_SkinData.id;
        ui_Skin.getMe().UpdateUI();
    }
}
