/*
 * Builds a dropdown of weapon types from WeaponMgr, tracks the chosen one and, on a button click,
 * drops it at mFallTrans. When offline it spawns a local physics-driven weapon. When logged in to
 * the pclient it asks pClientMsgDropWeapon to broadcast the drop with a fresh ID instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class WeaponTest : MonoBehaviour {

    public Dropdown m_dropdown;
    public Button m_button;
    public Transform mFallTrans;

    E_WeaponType m_CurWeapon;
    List<string> m_temoNames = new List<string>();
    // Use this for initialization
	void Start () {
        // The names must be collected before the dropdown is filled from them.
        AddNames();
        UpdateDropDownItem(m_temoNames);
        m_dropdown.onValueChanged.AddListener(Dropdown_OnValueChanged);
        m_button.onClick.AddListener(button_OnClick);
    }

    private void UpdateDropDownItem(List<string> showNames)
    {
        m_dropdown.options.Clear();
        for (int i = 0; i < showNames.Count; i++)
        {
            Dropdown.OptionData item = new Dropdown.OptionData();
            item.text = showNames[i];
            m_dropdown.options.Add(item);
        }
        //默认第一个数据选中
        m_CurWeapon=(E_WeaponType)Enum.Parse(typeof(E_WeaponType),m_dropdown.options[0].text);
    }

    void AddNames() {
        foreach (var item in WeaponMgr.getMe().m_WeaponTypeMap) {
            // Entries whose value is false are skipped, so only enabled names are listed.
            if (!item.Value) {
                continue;
            }
            m_temoNames.Add(item.Key.ToString());
        }
    }
    
    void Dropdown_OnValueChanged(int val) {
        m_CurWeapon = (E_WeaponType)Enum.Parse(typeof(E_WeaponType), m_dropdown.options[val].text);
    }
    void button_OnClick() {
        SendWeaponDrop(m_CurWeapon);
    }

    public void SendWeaponDrop(E_WeaponType e_WeaponType)
    {
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            WeaponBase weapon = WeaponMgr.getMe().createWeapon(CreateUUID.CreateID(), e_WeaponType, this.mFallTrans.position, Quaternion.Euler(0f, 90f, 0f));
            NetworkSyncObject netSObj = weapon.GetComponent<NetworkSyncObject>();
            // Sync is turned off and gravity is enabled so the local copy falls under its own
            // physics instead of network updates.
            netSObj.enabled = false;
            Rigidbody rigi= weapon.GetComponent<Rigidbody>();
            rigi.isKinematic = false;
            rigi.useGravity = true;
        }
        else {
            pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(), e_WeaponType, this.mFallTrans.position);
        }
    }
}
