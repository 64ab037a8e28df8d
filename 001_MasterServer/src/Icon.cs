/*
 * One selectable avatar in the icon picker. Start caches the Image and Button on this object and
 * hooks the click. SetIcon loads a sprite from Resources, or deactivates the object for a null or
 * empty path. A click saves this icon's index as the selection, shows its own border, has
 * ui_IconPanel hide the others, and maps its path through IconDataMgr.map to the profile image
 * path stored in the saved data and the Account.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Icon : MonoBehaviour
{
    private Image image;
    private Button btn;
    public int m_IconIndex;

    public string m_IconPath;
    public Image m_Border;
    void Start()
    {
        image = GetComponent<Image>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
    }
    public void ShowBorder()
    {
        m_Border.gameObject.SetActive(true);
    }

    public void HideBorder()
    {
        m_Border.gameObject.SetActive(false);
    }

    public void SetIcon(string imagePath)
    {
        if(String.IsNullOrEmpty(imagePath))
        {
            this.HideIcon();
            return;
        }

        this.m_IconPath = imagePath;
        this.ShowIcon();
        image.sprite = Resources.Load<Sprite>(m_IconPath);
        
    }

    public void HideIcon()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowIcon()
    {
        Debug.Log(gameObject.name);
        // The components are fetched here too because ui_IconPanel.Start can call SetIcon before
        // this component's own Start has run.
        if(this.image == null)
        {
            this.image = GetComponent<Image>();
        }
        if(this.btn ==null)
        {
            this.btn = GetComponent<Button>();
        }
        this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, 1f);
        this.btn.interactable = true;
    }

    void OnClick()
    {
        DataMgr.getMe().m_Data.m_SelectIconBorderIndex = m_IconIndex;
        this.ShowBorder();
        ui_IconPanel.getMe().UpdateBorder(m_IconIndex);
        DataMgr.getMe().m_Data.m_CurIconPath = IconDataMgr.getMe().map[m_IconPath];
        Account.getMe().m_touxiang = DataMgr.getMe().m_Data.m_CurIconPath;

    }

}
