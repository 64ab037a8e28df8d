/*选择配色按钮*/
using UnityEngine;
using UnityEngine.UI;

public class ColorBtn : MonoBehaviour
{
    Button m_ColorBtn;

    public string m_ColorName;
    public Image m_Brold;
    public Image m_Color;
    public int m_ColorIndex;

    public bool m_bChuanDaiState;//穿戴状态
    // Use this for initialization
    void Start()
    {
        m_ColorBtn = GetComponent<Button>();
        // Start replaces any Inspector-assigned m_Color with the Image on this same object.
        m_Color = GetComponent<Image>();
        m_ColorBtn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        // Saves this button's m_ColorIndex as the color of the currently selected skin, keyed by
        // that skin's id as a string, which is the key SkinBtn reads when drawing icons;
        // AddOrReplace lets a later pick overwrite an earlier one before the icon and UI are
        // redrawn.
        DataMgr.getMe().m_Data.m_Skin_ColorMap.AddOrReplace(
            DataMgr.getMe().m_Data.m_SelectSkinBorderIndex.ToString(),
            m_ColorIndex
            );
        ui_Skin.getMe().SetSkinIcon();
        ui_Skin.getMe().UpdateUI();
    }

    public void SetColor(string ColorPath)
    {
        m_ColorName = ColorPath;
        // A null or empty path hides the button and returns, leaving its previous sprite in place.
        if (string.IsNullOrEmpty(m_ColorName))
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.gameObject.SetActive(true);
        if (m_ColorBtn == null)
        {
            m_ColorBtn = GetComponent<Button>();
        }

        // Alpha is forced to 1 and RGB kept, so the image is fully opaque once the sprite is set.
        m_Color.color = new Color(m_Color.color.r, m_Color.color.g, m_Color.color.b, 1);
        m_Color.sprite = Resources.Load<Sprite>(ColorPath);
    }
}
