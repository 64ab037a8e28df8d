/*
 * Weapon pick-up by standing near a weapon. When this trigger touches a WeaponModel_4v4, that
 * weapon is remembered. Update then counts time for the controlling, living player and shows a
 * countdown slider above the head with the weapon's info. After m_PickUpThisTime seconds it sends
 * a pick-up request to the server and clears the pending weapon. Leaving the trigger of the
 * pending weapon cancels the pick-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickWeapon_4v4 : MonoBehaviour {
    [HideInInspector]
    public Player_4v4 m_player;

   
    float m_PickUpThisTimeCount = 0;
    public float m_PickUpThisTime = 1f;

    WeaponModel_4v4 m_PickUpWeapon;

    GameObject m_pickUpweaponslider;
    GameObject instanceSlider;
    Vector3 pickUpsliderScreenPos;

    GameObject PickUpweaponslider
    {
        get
        {
            if (m_pickUpweaponslider == null)
            {
                // The slider prefab is loaded on first use and cached.
                m_pickUpweaponslider = Resources.Load<GameObject>("Prefabs/ui/pickUpWeapon");
            }
            return m_pickUpweaponslider;          
        }
    }

	void Start () {       
        m_player = transform.root.GetComponent<Player_4v4>();  
    }

    public void Update()
    {
        if (!m_player) return;
        if (!m_player.canControl()) return;
        if (m_player.isDead())
        {
            HidePickUpWeapon();
            return;
        }

        if ( !m_PickUpWeapon)
        {
            HidePickUpWeapon();
            // The timer is zeroed only while no weapon is pending, which also happens on the frame
            // after a request is sent.
            m_PickUpThisTimeCount = 0;
            return;
        }
            
        m_PickUpThisTimeCount += Time.deltaTime;

        ShowPickUpWeapon();

        // With the default 1 s the request goes on the first frame whose summed deltaTime reaches
        // 1.
        if (m_PickUpThisTimeCount < m_PickUpThisTime) return;

        M4v4ClientMsgPickUpWeapon.getMe().SendPickUpWeaponToPServer(true, m_player.m_playid,
            m_PickUpWeapon.m_WeaponType, m_PickUpWeapon.m_uuid);

        // Clearing the weapon stops repeat requests; a weapon must enter the trigger again to
        // start a new countdown.
        m_PickUpWeapon = null;

        HidePickUpWeapon();
    }

    void ShowPickUpWeapon()
    {
        // The slider follows a point half a unit above the Head each frame.
        pickUpsliderScreenPos = Camera.main.WorldToScreenPoint(m_player.GetComponentInChildren<Head>().transform.position + Vector3.up * 0.5f);

        ui_WeaponInfo.ShowOrHide(true);

        if (ui_WeaponInfo.getMe() && m_PickUpWeapon)
        {
            ui_WeaponInfo.getMe().ShowWeaponInfo(m_PickUpWeapon.m_WeaponType);
        }

        if (instanceSlider == null)
        {
            instanceSlider = Instantiate(PickUpweaponslider, Singleton<UIManager>.getMe().Canvas) as GameObject;         
        }

        (instanceSlider.transform as RectTransform).position = this.pickUpsliderScreenPos;
        // The slider drains from 1 to 0: after 0.25 s of 1 s it shows 0.75.
        instanceSlider.GetComponent<Slider>().value = 1 - m_PickUpThisTimeCount / m_PickUpThisTime;
    }

    void HidePickUpWeapon()
    {
        if (instanceSlider)
        {
            Destroy(instanceSlider);
        }

        if (ui_WeaponInfo.getMe())
        {
            ui_WeaponInfo.ShowOrHide(false);
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        // Only one weapon is tracked; others entering meanwhile are ignored.
        if (m_PickUpWeapon) return;

        WeaponModel_4v4 weapon = other.gameObject.GetComponent<WeaponModel_4v4>();
        if (weapon)
        {
            m_PickUpWeapon = weapon;         
            return;
        }               
    }

    void OnTriggerExit(Collider other)
    {      
        if (!m_PickUpWeapon ) return;

        WeaponModel_4v4 weapon = other.gameObject.GetComponent<WeaponModel_4v4>();
        if (!weapon) return;

        // Exits of weapons other than the pending one leave the countdown running.
        if (weapon && weapon != m_PickUpWeapon) return;

        m_PickUpWeapon = null;
        Destroy(instanceSlider);
        ui_WeaponInfo.ShowOrHide(false);
    }
}
