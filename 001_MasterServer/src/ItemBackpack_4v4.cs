/*
 * Keeps a two-slot weapon inventory for one player and attaches the held weapon to the right hand
 * through a physics joint. Slot 1 (array index 0) holds weapons whose main function is GUN, and
 * slot 2 (index 1) holds everything else. PickUpWeapon parents and hides the new weapon and drops
 * any weapon already in that slot through ThrowWeapon. It then re-runs ChangeWeapon, which hides
 * both slots and shows only the selected one. Each frame, Update compares hot-weapon ammo with the
 * cached counts and pushes changes to the fight-room UI, but only for the locally controllable
 * player.
 */
using UnityEngine;

public class ItemBackpack_4v4 : MonoBehaviour
{
    private BehaviorControl_4v4 mbehaviorControl;
    private Player_4v4 mplayer;
    private Rigidbody m_righthand;
    private Rigidbody m_rightelbow;


    /// <summary>
    /// Selected slot as a 1-based number (1 or 2). It stays 0 until ChangeWeapon is first called,
    /// and GetWeapon(0) returns null.
    /// </summary>
    private int CurWeaponIndex;
    /// <summary>
    /// Cached ammo used to detect changes. Cold weapons store -1, and DetectionWeapon skips them
    /// because it only checks HotWeapon_4v4, so -1 persists.
    /// </summary>
    private int Weapon_1_Ammo;
    private int Weapon_2_Ammo;

    /// <summary>
    /// Indexed 0 and 1 internally, while every public method takes slot numbers 1 and 2. GetWeapon
    /// and ThrowWeapon do the translation.
    /// </summary>
    private WeaponBase_4v4[] m_Weapons = new WeaponBase_4v4[2];

    private void Awake()
    {
        mplayer = GetComponent<Player_4v4>();
        mbehaviorControl = GetComponent<BehaviorControl_4v4>();
        // Hand and elbow rigidbodies give the forearm direction (elbow to hand) that PickUpWeapon
        // and ShowWeapon use to orient the weapon.
        m_righthand = GetComponentInChildren<RightHand>().GetComponent<Rigidbody>();
        m_rightelbow = GetComponentInChildren<RightElbow>().GetComponent<Rigidbody>();
    }

    void Update()
    {
        // Polling each frame catches ammo changes made elsewhere on the weapon, without needing a
        // callback.
        DetectionWeapon();
    }

    public void ThrowAllItem()
    {
        ThrowWeapon(1);
        ThrowWeapon(2);
    }

    /// <summary>
    /// Hides both slots first so that at most one weapon is active, then shows the chosen one and
    /// tells BehaviorControl about it. An out-of-range i leaves nothing shown and passes null as
    /// the current weapon.
    /// </summary>
    public void ChangeWeapon(int i)
    {
        if (m_Weapons[0] != null)
            m_Weapons[0].gameObject.SetActive(false);
        if (m_Weapons[1] != null)
            m_Weapons[1].gameObject.SetActive(false);

        CurWeaponIndex = i;
        WeaponBase_4v4 w = GetWeapon(i);
        ShowWeapon(w);       
        mbehaviorControl.SetCurWeapon(w);

        if (ui_4v4fightRoom.getMe() && mplayer && mplayer.canControl())
        {
            // The UI border index is 0-based, so slot 1 highlights border 0.
            ui_4v4fightRoom.getMe().ShowBorder(i - 1);
        }
    }

    public int GetCurWeaponindex()
    {
        return CurWeaponIndex;
    }

    public int GetWeapon1Ammo()
    {
        return Weapon_1_Ammo;
    }

    public int GetWeapon2Ammo()
    {
        return Weapon_2_Ammo;
    }    

    /// <summary>
    /// Steps run in this order: hand the weapon to the behavior controller, zero its velocity,
    /// parent it to the hand at the local origin, point it along the forearm, and joint it to the
    /// hand. It is then deactivated until ChangeWeapon decides visibility.
    /// </summary>
    public void PickUpWeapon(WeaponBase_4v4 weapon)
    {        
        weapon.InPlayerHand(mplayer.m_BehaviorControl);
        mbehaviorControl.GrabWeapon(weapon);        
        weapon.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        weapon.transform.SetParent(m_righthand.transform);
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.rotation = Quaternion.LookRotation(m_righthand.position - m_rightelbow.position);
        AttachHand(weapon.m_thisWeaponRigidbody, m_righthand);
        weapon.gameObject.SetActive(false);

        int index = 0;
        // The weapon type's main function decides the slot. GUN goes to slot 1, and every other
        // result goes to slot 2.
        E_weaponFunc weaponfunc = CommonFunc.GetWeaponMain(weapon.m_WeaponType);
        if (weaponfunc == E_weaponFunc.GUN)
        {
            if (m_Weapons[0] != null)
            {
                // An occupied slot is emptied by ThrowWeapon, which destroys the old weapon and,
                // for the local player, broadcasts a dropped model.
                ThrowWeapon(1);                
            }
            m_Weapons[0] = weapon;
            index = 1;
        }
        else
        {
            if (m_Weapons[1] != null)
            {
                ThrowWeapon(2);                
            }
            m_Weapons[1] = weapon;
            index = 2;
        }

        // Example: picking up a sword into slot 2 sets Weapon_2_Ammo to -1, while a gun with 12
        // rounds sets Weapon_1_Ammo to 12.
        if (index == 1 && weapon as HotWeapon_4v4) Weapon_1_Ammo = weapon.m_curAmmo;
        else if (index == 1 && weapon as ColdWeapon_4v4) Weapon_1_Ammo = -1;
        else if (index == 2 && weapon as HotWeapon_4v4) Weapon_2_Ammo = weapon.m_curAmmo;
        else if (index == 2 && weapon as ColdWeapon_4v4) Weapon_2_Ammo = -1;

        if (ui_4v4fightRoom.getMe() && mplayer && mplayer.canControl()) //背包
        {
            ui_4v4fightRoom.getMe().AddOrChangeWeapon(index, weapon.m_WeaponType);
            ui_4v4fightRoom.getMe().UpdateWBCount(index, weapon.m_curAmmo, weapon.m_Ammo);
        }      

        // If a weapon is already selected, the same slot stays selected, so a pickup into the
        // other slot leaves that new weapon hidden. With no current weapon, the new weapon's slot
        // is selected.
        if (mbehaviorControl.GetCurWeapon() != null)
        {
            ChangeWeapon(GetCurWeaponindex());
        }
        else
        {
            ChangeWeapon(index);
        }

        if (ui_4v4fightRoom.getMe() && mplayer && mplayer.canControl())
        {
            ui_4v4fightRoom.getMe().ShowBorder(GetCurWeaponindex() - 1);
        }
    }

    /// <summary>
    /// UI updates are sent only when the count actually differs from the cache, and only for the
    /// locally controllable player while the fight-room UI exists.
    /// </summary>
    public void DetectionWeapon()
    {
        if (m_Weapons[0] && m_Weapons[0] as HotWeapon_4v4 && m_Weapons[0].m_curAmmo != Weapon_1_Ammo)
        {
            Weapon_1_Ammo = m_Weapons[0].m_curAmmo;
            if (ui_4v4fightRoom.getMe() && mplayer && mplayer.canControl())
            {
                ui_4v4fightRoom.getMe().UpdateWBCount(1, Weapon_1_Ammo, m_Weapons[0].m_Ammo);
            }
        }
        if (m_Weapons[1] && m_Weapons[1] as HotWeapon_4v4 && m_Weapons[1].m_curAmmo != Weapon_2_Ammo)
        {
            Weapon_2_Ammo = m_Weapons[1].m_curAmmo;
            if (ui_4v4fightRoom.getMe() && mplayer && mplayer.canControl())
            {
                ui_4v4fightRoom.getMe().UpdateWBCount(2, Weapon_2_Ammo, m_Weapons[1].m_Ammo);
            }
        }
    }

    public WeaponBase_4v4 GetWeapon(int i)
    {
        switch (i)
        {
            case 1: return m_Weapons[0];
            case 2: return m_Weapons[1];
            default: return null;
        }
    }

    //显示武器
    void ShowWeapon(WeaponBase_4v4 weaponBase)
    {
        // A null weapon is ignored, so selecting an empty slot shows nothing.
        if (weaponBase == null) return;
        weaponBase.gameObject.SetActive(true);
        weaponBase.transform.localPosition = Vector3.zero;
        // Orientation and the joint are reapplied on every show because the weapon may have moved
        // while it was inactive.
        weaponBase.transform.rotation = Quaternion.LookRotation(m_righthand.position - m_rightelbow.position);
        AttachHand(weaponBase.m_thisWeaponRigidbody, m_righthand);
    }

    /// <summary>
    /// Reuses an existing ConfigurableJoint on the weapon, or adds one, so repeated shows never
    /// stack joints. The body must be non-kinematic for the joint to drive it.
    /// </summary>
    ConfigurableJoint AttachHand(Rigidbody startRig, Rigidbody endRig)
    {
        if (startRig.isKinematic)
            startRig.isKinematic = false;

        ConfigurableJoint handCoreJoint1 = startRig.GetComponent<ConfigurableJoint>();
        if (handCoreJoint1 == null)
        {
            handCoreJoint1 = startRig.gameObject.AddComponent<ConfigurableJoint>();
        }

        handCoreJoint1.angularXMotion = ConfigurableJointMotion.Limited;
        handCoreJoint1.angularYMotion = ConfigurableJointMotion.Limited;
        handCoreJoint1.angularZMotion = ConfigurableJointMotion.Limited;

        // Example: Y and Z swing are capped at 30 degrees, and X twist runs from -30 (low) to +30
        // (high). The same struct is reused, with only its limit changed between assignments.
        SoftJointLimit sj = handCoreJoint1.angularYLimit;
        sj.limit = 30;

        handCoreJoint1.angularYLimit = sj;
        handCoreJoint1.highAngularXLimit = sj;
        handCoreJoint1.angularZLimit = sj;
        sj.limit = -30;
        handCoreJoint1.lowAngularXLimit = sj;

        // All linear motion is locked, so the weapon can only rotate about the anchor.
        handCoreJoint1.xMotion = ConfigurableJointMotion.Locked;
        handCoreJoint1.yMotion = ConfigurableJointMotion.Locked;
        handCoreJoint1.zMotion = ConfigurableJointMotion.Locked;
        handCoreJoint1.projectionMode = JointProjectionMode.PositionAndRotation;//启用关节刚度

        // The anchor is the hand position expressed in the weapon's local space, so the joint pins
        // the weapon's grip point to where the hand is now.
        handCoreJoint1.anchor = startRig.transform.InverseTransformPoint(endRig.transform.position);//Joint连接的时刚体的参考点
        handCoreJoint1.connectedBody = endRig;//连接体
        return handCoreJoint1;
    }

    /// <summary>
    /// Empties the slot before anything else, so the inventory no longer references the weapon even
    /// if an early return follows. Slot numbers other than 1 and 2 do nothing.
    /// </summary>
    public void ThrowWeapon(int i)
    {
        WeaponBase_4v4 w = null;

        switch (i)
        {
            case 1:
                w = m_Weapons[0];
                m_Weapons[0] = null;
                break;
            case 2:
                w = m_Weapons[1];
                m_Weapons[1] = null;
                break;
            default:
                break;
        }

        // Uses Unity's overloaded bool, so an empty slot, or a weapon whose object was already
        // destroyed, exits without sending or destroying anything.
        if (!w) return;

        if (mplayer.canControl())
        {
            // Only the controlling client broadcasts the dropped model, with a fresh id at the
            // weapon's current position. This avoids duplicate models from every client's copy of
            // this player.
            M4v4ClientMsgCreateWeaponModel.getMe().SendWeaponModelToAllClient(
                (int)CreateUUID.CreateID(), w.m_WeaponType, w.transform.position, 0);
        }

        GameObject.Destroy(w.gameObject);

        // Attack info is reset after the weapon object is destroyed.
        mbehaviorControl.ResetAttackInfo();
    }
}
