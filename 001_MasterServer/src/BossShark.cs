/*
 * Drives a boss shark through a swim, leap and dive cycle. Start builds a SharkStateMgr, and each
 * Update runs the current state's loop, which calls one of the movement methods here. Only the
 * server moves the shark, and when a leg ends it does not switch state itself: it sends the next
 * state number through pClientMsgBossShark, and Shark_ChangeState is the entry that applies a
 * number to the manager. The cycle swims left or right, leaps at m_Left or m_Right once the
 * cooldown allows, dives back to that edge, then picks a random direction. Damage is counted on
 * the server and broadcast, and ReceiveHp reacts to it on each peer.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using System.Collections.Generic;

public class BossShark : BossBase
{
    public float m_MoveSpeed;           //水平速度
    public float m_UpSpeed;             //上浮速度
    public float m_DownSpeed;           //下潜速度
    public float m_UpRateTime;          //移动间隔时间
    /// <summary>
    /// EndDown reads only index 0 or 1 of this array. A value of 0 sends the shark left, and 1
    /// sends it right.
    /// </summary>
    public int[] m_Random = new int[]{ 0, 1 };

    /// <summary>
    /// Counts seconds since the last leap ended, and only while m_ExitUp is set. Start sets it to
    /// 10, so the first leap waits only if m_UpRateTime is above 10.
    /// </summary>
    [HideInInspector] public float m_UpRateTimer;
    /// <summary>
    /// Start sets the rotations the states apply on enter. Up is Euler(90, 90, 0), Left is (0, 90,
    /// 0) and Right is (0, -90, 0).
    /// </summary>
    [HideInInspector] public Quaternion m_StateUp;      //Up状态下的角度
    [HideInInspector] public Quaternion m_StateLeft;    //Left状态下
    [HideInInspector] public Quaternion m_StateRight;    //Right状态下

    /// <summary>
    /// The leap states set this to false on enter and to true on exit, so the cooldown runs only
    /// between leaps.
    /// </summary>
    public bool m_ExitUp;             //退出Up状态

    /// <summary>
    /// This is the first child of the root, and Update pins it to the root's position.
    /// </summary>
    [HideInInspector] public Transform m_SkeletonAnimationtrans; //模型


    public SoundEffet m_WaterEffectSound;    //Shark入水是的水花音乐
    public MeshRenderer m_MeshRender;
    public Transform m_Fin;             //鱼鳍
    /// <summary>
    /// This is a one-shot splash trigger. The first frame of a leap or dive starts the splash and
    /// clears the flag. The EndDown, LeftDown and RightDown states set it back to true.
    /// </summary>
    public bool m_PlayWaterEffect = true;

    /// <summary>
    /// These are the edge points where a leap begins and where a dive lands.
    /// </summary>
    public Transform m_Left;
    public Transform m_Right;
    /// <summary>
    /// These are the tops of the leaps. The down states snap the shark to them on enter.
    /// </summary>
    public Transform m_LeftUp;
    public Transform m_RightUp;

    /// <summary>
    /// These are the turn points for the horizontal swim.
    /// </summary>
    public Transform m_EndLeft;
    public Transform m_EndRight;

    public GameObject m_deatheffect;

    #region spine动画，别删
    private SkeletonAnimation skeletonAnimation;
    private Spine.AnimationState spineAnimationState;
#endregion

    private string m_OpenTeechEvent = "animation";

    /// <summary>
    /// On the server's death handling, one entry is dropped at random. If the list is empty,
    /// nothing drops.
    /// </summary>
    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();

    private SharkStateMgr m_SharkStateMgr;
    private bool m_IsServer;
    /// <summary>
    /// Holds the running flash, so that a new hit can stop it before starting another.
    /// </summary>
    private Coroutine m_FlashCoroutine;
    /// <summary>
    /// This value is authoritative on the server. Other peers overwrite it through ReceiveHp.
    /// </summary>
    public int m_Hp;

    void Start()
    {
        m_Hp = m_MaxHp;

        // The manager's constructor enters e_MoveLeft right away, which shows the fin and hides
        // the mesh.
        m_SharkStateMgr = new SharkStateMgr(this);

        m_UpRateTimer = 10;

        m_StateUp = Quaternion.Euler(90, 90, 0);
        m_StateLeft = Quaternion.Euler(0, 90, 0);
        m_StateRight = Quaternion.Euler(0, -90, 0);

        //spine动画初始化赋值
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.state;

        m_SkeletonAnimationtrans = transform.GetChild(0);

        m_IsServer = CommonConstants.isServer;
    }

	public override void Update () 
    {
        base.Update();
        // Runs the current state's loop, and after it CheckState.
        m_SharkStateMgr.loop();

        if (m_ExitUp)
        {
            m_UpRateTimer += Time.deltaTime;
        }

        // Only the position is copied; the states set the child's rotation themselves.
        m_SkeletonAnimationtrans.position = transform.position;
	}

    /// <summary>
    /// This is the server-side leap trigger, and it runs after every state loop. While swimming and
    /// off cooldown, the shark asks for e_LeftUp once x is within 0.1 of m_Left or left of it. For
    /// example, with m_Left at x -8, a shark at -7.95 gives 0.05. The right edge works the same way
    /// with e_RightUp.
    /// </summary>
    public void CheckState()
    {
        if (m_SharkStateMgr.getCurStateType() != E_SharkState.e_MoveLeft && m_SharkStateMgr.getCurStateType() != E_SharkState.e_MoveRight)
        {
            return;
        }
        // The leap states zero the timer on exit. Because of this, a shark that has just landed on
        // m_Left or m_Right does not leap again straight away.
        if (m_UpRateTimer < m_UpRateTime)
        {
            return;
        }
        if (!m_IsServer)
            return;
        if (transform.position.x - m_Left.position.x < 0.1f)
        {
            pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_LeftUp);
        }
        else if (m_Right.position.x - transform.position.x < 0.1f)
        {
            pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid,(int)E_SharkState.e_RightUp);
        }
    }

    public override void Shark_ChangeState(int e_SharkState)
    {
        E_SharkState tmp = (E_SharkState)e_SharkState;
        // The manager runs the old state's exit and then the new state's enter. A request for the
        // current state is refused.
        m_SharkStateMgr.ChangeState(tmp);
    }

    /// <summary>
    /// Runs on every peer, because callers start it before their server check. After the delay, it
    /// spawns the splash prefab at the shark and plays the sound.
    /// </summary>
    private IEnumerator PlayWaterEffect(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject go = Resources.Load<GameObject>("Prefabs/Enemy/BossShark/WaterSplash");
        Instantiate(go, transform.position, Quaternion.identity);
        m_WaterEffectSound.PlaySound();
    }

    public void MoveLeft()
    {
        if(!m_IsServer)
        {
            return;
        }
        // Moves m_MoveSpeed units per second in world space. Once within 0.1 of m_EndLeft, or past
        // it, the shark requests e_MoveRight.
        transform.Translate(Vector3.left * m_MoveSpeed * Time.deltaTime, Space.World);
        if (transform.position.x - m_EndLeft.position.x > 0.1f)
        {
            return;
        }

        //这里会出现无限创建
        if (m_SharkStateMgr.getCurStateType() == E_SharkState.e_MoveRight)
        {
            return;
        }
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_MoveRight);
    }

    public void MoveRight()
    {
        if (!m_IsServer)
        {
            return;
        }
        // This is the mirror of MoveLeft: it moves right and requests e_MoveLeft within 0.1 of
        // m_EndRight.
        transform.Translate(Vector3.right * m_MoveSpeed * Time.deltaTime, Space.World);
        if (m_EndRight.position.x - transform.position.x > 0.1f)
        {
            return;
        }
        //这里会出现无限创建
        if (m_SharkStateMgr.getCurStateType() == E_SharkState.e_MoveLeft)
        {
            return;
        }
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_MoveLeft);
    }

    /// <summary>
    /// Leaps at the left edge, and the splash follows 0.2 s after the first frame.
    /// </summary>
    public void LeftUp()
    {
        if (m_PlayWaterEffect)
        {
            StartCoroutine(PlayWaterEffect(0.2f));
            m_PlayWaterEffect = false;
        }
        if (!m_IsServer)
        {
            return;
        }
        // Each frame moves the fraction m_UpSpeed*deltaTime of the remaining gap. For example, 3 *
        // 0.016 gives about 5%, so the shark slows near the top. Within 0.1 of m_LeftUp's height,
        // it requests e_LeftDown.
        transform.position = Vector3.Lerp(transform.position, m_LeftUp.position, m_UpSpeed * Time.deltaTime);
        if (m_LeftUp.position.y - transform.position.y > 0.1f)
        {
            return;
        }
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_LeftDown);
    }

    /// <summary>
    /// This is the mirror of LeftUp, rising toward m_RightUp and then requesting e_RightDown.
    /// </summary>
    public void RightUp()
    {
        if (m_PlayWaterEffect)
        {
            StartCoroutine(PlayWaterEffect(0.2f));
            m_PlayWaterEffect = false;
        }
        if (!m_IsServer)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, m_RightUp.position, m_UpSpeed * Time.deltaTime);
        if (m_RightUp.position.y - transform.position.y > 0.1f)
        {
            return;
        }
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_RightDown);
    }

    /// <summary>
    /// Dives toward m_Left with the same easing at m_DownSpeed. The splash plays 0.7 s after the
    /// first frame.
    /// </summary>
    public void LeftDown()
    {
        if (m_PlayWaterEffect)
        {
            StartCoroutine(PlayWaterEffect(0.7f));
            m_PlayWaterEffect = false;
        }
        if (!m_IsServer)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, m_Left.position, m_DownSpeed * Time.deltaTime);
        if (transform.position.y - m_Left.position.y > 0.1f)
        {
            return;
        }
        // Easing never quite arrives, so the shark snaps exactly onto m_Left before e_EndDown
        // starts the next swim from the edge.
        transform.position = m_Left.position;
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_EndDown);
    }

    /// <summary>
    /// This is the mirror of LeftDown, diving to m_Right.
    /// </summary>
    public void RightDown()
    {
        if (m_PlayWaterEffect)
        {
            StartCoroutine(PlayWaterEffect(0.7f));
            m_PlayWaterEffect = false;
        }
        if (!m_IsServer)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, m_Right.position, m_DownSpeed * Time.deltaTime);
        if (transform.position.y - m_Right.position.y > 0.1f)
        {
            return;
        }

        transform.position = m_Right.position;
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_EndDown);
    }

    /// <summary>
    /// Called from the EndDown state's enter. Unlike the movement methods, it has no server check.
    /// </summary>
    public void EndDown_ToLeft()
    {
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_MoveLeft);
    }

    public void EndDown_ToRight()
    {
        pClientMsgBossShark.getMe().SendMsgChangeState(m_uuid, (int)E_SharkState.e_MoveRight);
    }

    /// <summary>
    /// Runs on entering a leap: it hides the fin, shows the skeleton mesh and plays
    /// m_OpenTeechEvent once on track 0. The swim states reverse the visibility.
    /// </summary>
    public void SetAnimation()
    {
        m_Fin.gameObject.SetActive(false);
        m_MeshRender.enabled = true;
        spineAnimationState.SetAnimation(0, m_OpenTeechEvent, false);
    }

    /// <summary>
    /// Runs on the server only, and is skipped while the inherited isdamage flag is set. HP is
    /// clamped at 0 (for example, 20 - 35 gives 0), then broadcast. Death itself waits for
    /// ReceiveHp.
    /// </summary>
    public override void ReduceHp(int damage)
    {
        if (!CommonConstants.isServer || isdamage)
        {
            return;
        }
        base.ReduceHp(damage);
        int hp = m_Hp - damage;
        if (hp <= 0)
        {
            hp = 0;
        }
        m_Hp = hp;
        pClientMsgBossShark.getMe().SendHp(this.m_uuid, hp);
    }

    /// <summary>
    /// Applies a broadcast HP value. The server handles only death, by destroying the parent object
    /// and rolling a weapon drop.
    /// </summary>
    public void ReceiveHp(int Hp)
    {
        m_Hp = Hp;
        if (m_IsServer)
        {
            if (m_Hp <= 0)
            {
                Destroy(this.transform.parent.gameObject);
                // Destroy takes effect at the end of the frame, so CreateWeapon can still read
                // transform.position.
                CreateWeapon();
            }
            return;
        }

        // Other peers restart the red flash. Below half of m_MaxHp (for example, 49 of 100) they
        // switch the skeleton skin, and at 0 they spawn m_deatheffect and destroy the parent.
        if (m_FlashCoroutine != null)
        {
            StopCoroutine(m_FlashCoroutine);
        }
        m_FlashCoroutine = StartCoroutine(Flashing());
        if (m_Hp < (m_MaxHp * 0.5) && m_Hp > 0)
        {
            skeletonAnimation.skeleton.SetSkin("shayu2");
        }
        else if (m_Hp <= 0)
        {
            Instantiate(m_deatheffect, transform.position, Quaternion.Euler(-90, 0, 0));
            Destroy(this.transform.parent.gameObject);
        }
    }
    
    /// <summary>
    /// Produces one blink: red for 0.04 s, then white for 0.04 s.
    /// </summary>
    IEnumerator Flashing()
    {
        StopCoroutine("Flashing");
        for (int i = 0; i < 1; i++)
        {
            skeletonAnimation.skeleton.SetColor(Color.red);
            yield return new WaitForSeconds(0.04f);
            skeletonAnimation.skeleton.SetColor(Color.white);
            yield return new WaitForSeconds(0.04f);
        }
    }

    private void CreateWeapon()
    {
        if(!m_IsServer)
        {
            return;
        }

        if (m_E_WeaponTypes.Count == 0)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so the index is between 0 and
        // Count-1. Each drop gets a fresh id from CreateUUID.
        var rand = UnityEngine.Random.Range(0, m_E_WeaponTypes.Count);
        E_WeaponType weaponType = m_E_WeaponTypes[rand];

        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(), weaponType, transform.position);
    }
}
