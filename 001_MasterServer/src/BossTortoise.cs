/*
 * A fire-breathing boss that patrols between two points, attacks and takes damage. Each Update it
 * drives its TortoiseStateMgr and tracks the Spine "head" bone so that a spawned fire prefab
 * follows it. On the server it also requests a random attack every 4 to 6 seconds while it is
 * inside a fixed x range. SendChangeState only sends a message; the state machine changes only
 * when LavaTortoise_ChangeState is called with the state number. Health follows the same pattern:
 * ReduceHp on the server computes the new value and sends it, and ReceiveHp applies it, flashing
 * on clients, destroying the parent object at zero and, on the server, dropping a weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class BossTortoise : BossBase
{
    /// <summary>
    /// 移动音效
    /// </summary>
    public SoundEffet m_MoveSoundEffet;
    /// <summary>
    /// 点火音效
    /// </summary>
    public SoundEffet m_FlamingSoundEffet;

    #region  BOSS属性届定义
    /// <summary>
    /// 乌龟左边位置
    /// </summary>
    public Transform m_LeftPos;
    /// <summary>
    /// 乌龟右边位置
    /// </summary>
    public Transform m_RightPos;
    /// <summary>
    /// 乌龟移动速度
    /// </summary>
    public float m_MoveSpeed;
    /// <summary>
    /// 乌龟攻击间隔
    /// </summary>
    public float m_AttackRate;
    /// <summary>
    /// Boss掉落武器类型列表
    /// </summary>
    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();
    /// <summary>
    /// Boss死亡特效
    /// </summary>
    public GameObject m_deatheffect;

    /// <summary>
    /// World position of the head bone, refreshed every Update; the fire prefab is placed from it.
    /// </summary>
    [HideInInspector]
    public Vector3 m_HeadPos = new Vector3();
    /// <summary>
    /// 形象动画部分
    /// </summary>

    [HideInInspector]
    public Transform m_AnimateTrans;

    /// <summary>
    /// Copy of CommonConstants.isServer taken in Awake. It gates movement, the attack timer and the
    /// weapon drop.
    /// </summary>
    [HideInInspector]
    public bool m_IsServer;

    /// <summary>
    /// 攻击定时器
    /// </summary>
    [HideInInspector]
    public float m_AttackTimer;

    /// <summary>
    /// 攻击动画名
    /// </summary>
    string m_Attack01Event = "paly01";
    /// <summary>
    /// Spine animation names passed to SetAnimation; they must match clip names in the skeleton
    /// data.
    /// </summary>
    string m_Attack02Event = "paly02";

    /// <summary>
    /// The most recent fire instance. Update moves it to the head each frame until Unity reports it
    /// destroyed.
    /// </summary>
    GameObject m_FirePrefabs;
    /// <summary>
    /// Spine动画组件
    /// </summary>
    SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Spine动作状态机
    /// </summary>
    Spine.AnimationState spineAnimationState;
    /// <summary>
    /// 状态机管理器
    /// </summary>
    private TortoiseStateMgr m_TortoiseStateMgr;
    /// <summary>
    /// Handle of the running flash, kept so that a new hit can stop it and restart it.
    /// </summary>
    private Coroutine m_FlashCoroutine;
    public int m_Hp;
    #endregion
    public override void Awake()
    {
        base.Awake();
        m_Hp = m_MaxHp;
        m_AnimateTrans = this.transform.GetChild(0);
        // Constructing the manager immediately enters MoveLeft, which sets
        // m_AnimateTrans.localScale, so m_AnimateTrans must be assigned before this line.
        m_TortoiseStateMgr = new TortoiseStateMgr(this);
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        m_IsServer = CommonConstants.isServer;
    }
    public override void Update()
    {
        base.Update();
        m_TortoiseStateMgr.loop();
        if (spineAnimationState == null)
        {
            spineAnimationState = skeletonAnimation.AnimationState;
        }
        // The slot named "head" must exist in the skeleton, or FindSlot returns nothing to read a
        // bone from.
        m_HeadPos = skeletonAnimation.skeleton.FindSlot("head").Bone.GetWorldPosition(m_AnimateTrans);
        if (m_FirePrefabs)
        {
            m_FirePrefabs.transform.position = m_HeadPos + new Vector3(0, 0, 0.2f);
        }
        if (m_IsServer == false)
        {
            return;
        }

        // The attack timer runs only on the server; clients get their attacks through
        // LavaTortoise_ChangeState.
        m_AttackTimer += Time.deltaTime;
        if (m_AttackTimer >= m_AttackRate)
        {
            // Outside x in [-5, 10] the timer keeps growing and is not reset, so an attack is
            // requested on the first frame back inside the range.
            if (this.transform.position.x >= -5 && this.transform.position.x <= 10)
            {
                // The integer overload excludes the maximum, so the result is 0 or 1, which
                // selects Attack01 or Attack02.
                int i = Random.Range(0, 2);
                SendChangeState(E_TortoiseState.e_Attack, i);
                m_AttackTimer = 0;
                // Integer overload, so the next interval is 4, 5 or 6 seconds.
                m_AttackRate = Random.Range(4, 7);
            }
        }
    }
    /// <summary>
    /// 乌龟向左移动
    /// </summary>
    public void MoveLeft()
    {
        if (m_IsServer == false)
        {
            return;
        }
        this.transform.Translate(Vector3.left * m_MoveSpeed * Time.deltaTime);
        // Within 0.1 units of the left point it asks for MoveRight. The state check only skips the
        // send once MoveRight is already current.
        if (Vector3.Distance(transform.position, m_LeftPos.position) <= 0.1f)
        {
            if (m_TortoiseStateMgr.getCurStateType() != E_TortoiseState.e_MoveRight)
            {
                SendChangeState(E_TortoiseState.e_MoveRight);
            }
        }
    }
    /// <summary>
    /// 乌龟向右移动
    /// </summary>
    public void MoveRight()
    {
        if (m_IsServer == false)
        {
            return;
        }
        this.transform.Translate(Vector3.right * m_MoveSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, m_RightPos.position) <= 0.1f)
        {
            if (m_TortoiseStateMgr.getCurStateType() != E_TortoiseState.e_MoveLeft)
            {
                SendChangeState(E_TortoiseState.e_MoveLeft);
            }
        }
    }
    /// <summary>
    /// 攻击
    /// </summary>
    public void Attack(int i)
    {
        // Any i other than 0 or 1 plays nothing.
        if (i == 0)
        {
            Spine.TrackEntry entry = spineAnimationState.SetAnimation(0, m_Attack01Event, false);
            // The handler removes itself on the first Spine event of this entry, so each attack
            // spawns at most one fire.
            entry.Event += Attack01;
        }
        else if (i == 1)
        {
            Spine.TrackEntry entry = spineAnimationState.SetAnimation(0, m_Attack02Event, false);
            entry.Event += Attack02;
        }
    }
    public void Attack01(Spine.TrackEntry track, Spine.Event e)
    {
        GameObject gameObject = Resources.Load<GameObject>("Prefabs/Enemy/BossTroll/Fire");
        // The fire angle depends on the state before the attack. After MoveLeft it is 130 degrees
        // and after MoveRight it is 50. From any other state no fire is spawned.
        if (m_TortoiseStateMgr.m_pCurrentState.m_LastState.m_type == E_TortoiseState.e_MoveLeft)
        {
            m_FirePrefabs = Object.Instantiate(gameObject, m_HeadPos + new Vector3(0, 0, 0.2f), Quaternion.Euler(new Vector3(0, 0, 130)));
        }
        else if (m_TortoiseStateMgr.m_pCurrentState.m_LastState.m_type == E_TortoiseState.e_MoveRight)
        {
            m_FirePrefabs = Object.Instantiate(gameObject, m_HeadPos + new Vector3(0, 0, 0.2f), Quaternion.Euler(new Vector3(0, 0, 50)));
        }
        track.Event -= Attack01;
    }
    public void Attack02(Spine.TrackEntry track, Spine.Event e)
    {
        GameObject gameObject = Resources.Load<GameObject>("Prefabs/Enemy/BossTroll/Fire");
        if (m_TortoiseStateMgr.m_pCurrentState.m_LastState.m_type == E_TortoiseState.e_MoveLeft)
        {
            // Attack02 uses wider angles than Attack01: 150 degrees after MoveLeft and 30 after
            // MoveRight.
            m_FirePrefabs = Object.Instantiate(gameObject, m_HeadPos + new Vector3(0, 0, 0.2f), Quaternion.Euler(new Vector3(0, 0, 150)));
        }
        else if (m_TortoiseStateMgr.m_pCurrentState.m_LastState.m_type == E_TortoiseState.e_MoveRight)
        {
            m_FirePrefabs = Object.Instantiate(gameObject, m_HeadPos + new Vector3(0, 0, 0.2f), Quaternion.Euler(new Vector3(0, 0, 30)));
        }
        track.Event -= Attack02;
    }

    /// <summary>
    /// 发送要改变的状态到服务器
    /// </summary>
    public void SendChangeState(E_TortoiseState e_TortoiseState, int i = 0)
    {
        pClientMsgBossLavaTortoise.getMe().SendMsgChangeState(m_uuid, (int)e_TortoiseState, i);
    }
    /// <summary>
    /// 改变状态
    /// </summary>
    /// <param name="state"></param>
    /// <param name="i"></param>
    public override void LavaTortoise_ChangeState(int state, int i = 0)
    {
        // i travels as the state's data; TortoiseAi_Attack unboxes it as an int.
        E_TortoiseState e_TortoiseState = (E_TortoiseState)state;
        m_TortoiseStateMgr.ChangeState(e_TortoiseState, i);
    }

    #region 伤血管理
    public override void ReduceHp(int damage)
    {
        // isdamage is tested before the base call, because the base call sets it.
        if (!CommonConstants.isServer || isdamage)
        {
            return;
        }
        base.ReduceHp(damage);
        // Example: 100 hp and 30 damage gives 70; 50 hp and 120 damage gives -70, which is clamped
        // to 0.
        int hp = m_Hp - damage;
        if (hp <= 0)
        {
            hp = 0;
        }
        m_Hp = hp;
        pClientMsgBossLavaTortoise.getMe().SendHp(m_uuid,hp);
    }

    public void ReceiveHp(int Hp)
    {
        m_Hp = Hp;
        if (m_IsServer)
        {
            if (m_Hp <= 0)
            {
                // Destroys the parent object, the whole boss rig, and then requests the weapon
                // drop.
                Destroy(this.transform.parent.gameObject);
                CreateWeapon();
            }
        }
        else
        {
            // Stopping the previous flash first means a quick second hit restarts the red-white
            // blink.
            if (m_FlashCoroutine != null)
            {
                StopCoroutine(m_FlashCoroutine);
            }
            m_FlashCoroutine = StartCoroutine(Flashing());
            if (m_Hp <= 0)
            {
                Object.Instantiate(m_deatheffect, this.transform.position, m_deatheffect.transform.rotation);
                Destroy(this.transform.parent.gameObject);
            }
        }
    }
    IEnumerator Flashing()
    {
        // The loop body runs once: 0.04 s red, then 0.04 s white.
        this.StopCoroutine("Flashing");
        for (int item = 0; item < 1; item++)
        {
            skeletonAnimation.Skeleton.SetColor(Color.red);
            yield return new WaitForSeconds(0.04f);
            skeletonAnimation.Skeleton.SetColor(Color.white);
            yield return new WaitForSeconds(0.04f);
        }
    }


    /// <summary>
    /// 创建武器
    /// </summary>
    void CreateWeapon()
    {
        if (m_IsServer == false) return;
        if (m_E_WeaponTypes.Count == 0) return;
        // The maximum is exclusive, so the index is uniform over the list.
        int random = Random.Range(0, m_E_WeaponTypes.Count);
        E_WeaponType e_WeaponType = m_E_WeaponTypes[random];
        // The dropped weapon gets a fresh id, which is sent to all clients together with the type
        // and the boss position.
        long create_uuid = CreateUUID.CreateID();
        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(create_uuid, e_WeaponType, this.transform.position);
    }
    #endregion
}
