/*
 * One weapon tile in the mall list. InitUI lazily finds child images and texts by fixed paths and
 * wires the click handler once. SetWeapon sets the name, the icon and the isweeks mode.
 * SetWeaponcall_back sets hasitem from the server weapon list, and setweaponcanbuy sets canbuy
 * from Weapom_weekfree unless hasitem is already true. OnClick reads those three flags to choose
 * between selecting the weapon and opening the buy box.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponGridMall : MonoBehaviour
{
    E_WeaponType m_weapontype;
    Image m_BG_Yongyou;
    Image m_BG_Goumai;
    Image m_BG_Nogoumai;
    /// <summary>
    /// 显示与隐藏
    /// </summary>
    GameObject select;
    //武器图标
    Image weaponicon;
    //武器名
    Text weaponName;
    // 子弹量
    Text countbg; 
    Text count;
    // 武器类型 剩余量
    Image m_zhoumianType;
    Image m_weikaifangType;
    Image m_goumaiType;
    Image m_yongyouType;
    Image m_goumaiIcon;

    /// <summary>
    /// 点击触发事件
    /// </summary>
    Button btn;
    private bool hasitem = false;
    /// <summary>
    /// isweeks starts true, so clicking a tile whose SetWeapon never ran takes the isweeks path.
    /// </summary>
    private bool isweeks = true;
    private bool canbuy = true;
    void Start()
    {
        InitUI();
  
    }
    public void SetWeapon(E_WeaponType _type,bool _isweek = false)
    {
        // InitUI runs here because a freshly instantiated tile can get SetWeapon before its Start,
        // as Weaponscrolview.AddGrid does.
        InitUI();
        m_weapontype = _type;
        // The enum's integer value as a string keys the name lookup, the icon lookup and the
        // server id match, e.g. value 3 becomes "3".
        string _typeString = ((int)_type).ToString();
        weaponName.text = ItemResDataMgr.getMe().GetitemName("weapon", _typeString);
        weaponicon.sprite = Resources.Load<Sprite>(ItemResDataMgr.getMe().GetitemimgPath_mall("weapon", _typeString));
        isweeks = _isweek;
        // The isweeks branch hides the count and purchase icon and shows m_BG_Yongyou and
        // m_zhoumianType. The other branch only shows countbg.
        if (!isweeks)
        {
            countbg.gameObject.SetActive(true);
        }
        else
        {
            m_BG_Yongyou.gameObject.SetActive(true);
            m_zhoumianType.gameObject.SetActive(true);
            countbg.gameObject.SetActive(false);
            m_goumaiIcon.gameObject.SetActive(false);
            count.text = string.Empty;
        }


    }

    public void SetWeaponcall_back(MasterServer.weapon[] weapons)
    {
        string _typeString = ((int)m_weapontype).ToString();
        // An empty list puts the tile in the purchase state, with m_BG_Goumai, m_goumaiType and
        // m_goumaiIcon shown and hasitem false.
        if(weapons.Length == 0)
        {
            count.text = string.Empty;
            countbg.gameObject.SetActive(false);
            m_yongyouType.gameObject.SetActive(false);
            m_BG_Yongyou.gameObject.SetActive(false);
            m_BG_Nogoumai.gameObject.SetActive(false);
            m_weikaifangType.gameObject.SetActive(false);
            m_BG_Goumai.gameObject.SetActive(true);
            m_goumaiType.gameObject.SetActive(true);
            m_goumaiIcon.gameObject.SetActive(true);
            hasitem = false;
            return;

        }
        // Each non-matching id resets the purchase state, and the first match sets the owned state
        // and returns. The tile ends owned if any entry matches, e.g. ids "1","3" for type 3 shows
        // that entry's num.
        for (int i = 0; i < weapons.Length; i++)
        {
            if (_typeString == weapons[i].id)
            {
                count.text = weapons[i].num.ToString();
                countbg.gameObject.SetActive(true);
                hasitem = true;
                m_yongyouType.gameObject.SetActive(true);
                m_BG_Yongyou.gameObject.SetActive(true);
                m_BG_Nogoumai.gameObject.SetActive(false);
                m_weikaifangType.gameObject.SetActive(false);
                m_BG_Goumai.gameObject.SetActive(false);
                m_goumaiType.gameObject.SetActive(false);
                m_goumaiIcon.gameObject.SetActive(false);
                return;

            }
            else
            {
                count.text = string.Empty;
                countbg.gameObject.SetActive(false);
                hasitem = false;
                m_yongyouType.gameObject.SetActive(false);
                m_BG_Yongyou.gameObject.SetActive(false);
                m_BG_Nogoumai.gameObject.SetActive(false);
                m_weikaifangType.gameObject.SetActive(false);
                m_BG_Goumai.gameObject.SetActive(true);
                m_goumaiType.gameObject.SetActive(true);
                m_goumaiIcon.gameObject.SetActive(true);

            }

        }
    }

    //是否根据周免开放
    public void setweaponcanbuy()
    {
        // Owned tiles keep their owned look; only tiles without the item switch between the two
        // states below.
        if (hasitem == true) return;
        string _typeString = ((int)m_weapontype).ToString();
        // A listed type gets canbuy false, with m_BG_Nogoumai and m_weikaifangType shown. Any
        // other type gets canbuy true and the purchase state.
        if (Weapom_weekfree.getMe().contains(int.Parse(_typeString)))
        {
            canbuy = false;
            m_BG_Nogoumai.gameObject.SetActive(true);
            m_weikaifangType.gameObject.SetActive(true);
            m_yongyouType.gameObject.SetActive(false);
            m_BG_Yongyou.gameObject.SetActive(false);
            m_BG_Goumai.gameObject.SetActive(false);
            m_goumaiType.gameObject.SetActive(false);
            m_goumaiIcon.gameObject.SetActive(false);

        }
        else
        {
            canbuy = true;
            m_yongyouType.gameObject.SetActive(false);
            m_BG_Yongyou.gameObject.SetActive(false);
            m_BG_Nogoumai.gameObject.SetActive(false);
            m_weikaifangType.gameObject.SetActive(false);
            m_BG_Goumai.gameObject.SetActive(true);
            m_goumaiType.gameObject.SetActive(true);
            m_goumaiIcon.gameObject.SetActive(true);

        }
    }

    void OnClick()
    {
        ui_weapon.getMe().BorderShowOrHide(this);
        // isweeks tiles select the weapon and pass true to Setweeksfree whether or not hasitem is
        // set. Owned tiles select with false. Otherwise the buy box opens only when canbuy is
        // true.
        if (isweeks)
        {
            ui_weapon.getMe().SetCurWeapon(m_weapontype);
            ui_weapon.getMe().Setweeksfree(true);
            return;
        }
        if (hasitem)
        {
            ui_weapon.getMe().Setweeksfree(false);
            ui_weapon.getMe().SetCurWeapon(m_weapontype);
        }
        else if(canbuy)
        {
            ui_buyweaponMessageBox.ShowOrHide(true);
            ui_buyweaponMessageBox.getMe().WeaponType = m_weapontype;
        }
    }

    public void ShowBorder()
    {
        select.SetActive(true);
    }
    public void HideBorder()
    {
        select.SetActive(false);
    }

    /// <summary>
    /// Each lookup runs only while its field is null. Every child path below must exist, or
    /// GetComponent on the null Find result throws.
    /// </summary>
    void InitUI()
    {
        if(null == m_BG_Yongyou)
        {
            m_BG_Yongyou = transform.Find("BG/BG_Yongyou").GetComponent<Image>();
        }
        if (null == m_BG_Goumai)
        {
            m_BG_Goumai = transform.Find("BG/BG_goumai").GetComponent<Image>();
        }
        if (null == m_BG_Nogoumai)
        {
            m_BG_Nogoumai = transform.Find("BG/BG_Nogoumai").GetComponent<Image>();
        }
        if (null == select)
        {
            select = transform.Find("hasitemBg").gameObject;
        }

        if(null == weaponicon)
        {
            weaponicon = transform.Find("icon").GetComponent<Image>();
        }

        if (null == weaponName)
        {
            weaponName = transform.Find("Name").GetComponent<Text>();

        }

        if(null == count)
        {
            count = transform.Find("count/count").GetComponent<Text>();
        }
        if (null == countbg)
        {
            countbg = transform.Find("count").GetComponent<Text>();
        }

        if(null == m_zhoumianType)
        {
            m_zhoumianType = transform.Find("Type/zhoumian").GetComponent<Image>();
        }
        if (null == m_weikaifangType)
        {
            m_weikaifangType = transform.Find("Type/weikaifang").GetComponent<Image>();
        }
        if (null == m_goumaiType)
        {
            m_goumaiType = transform.Find("Type/goumai").GetComponent<Image>();
        }
        if (null == m_yongyouType)
        {
            m_yongyouType = transform.Find("Type/yongyou").GetComponent<Image>();
        }
        if (null == m_goumaiIcon)
        {
            m_goumaiIcon = transform.Find("goumaiIcon").GetComponent<Image>();
        }

        // btn also guards against adding OnClick twice when InitUI runs from both SetWeapon and
        // Start.
        if (null == btn)
        {
            btn = GetComponent<Button>();
            btn.onClick.AddListener(OnClick);

        }
    }

}
