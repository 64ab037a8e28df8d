/*
 * Drives the detached flying sword. Init supplies the owner's BehaviorControl and damage values.
 * Each frame, while the owner can control it and special attack is allowed, the sword flies along
 * the held weapon's forward. When special attack is no longer allowed, a recall lerps it back to
 * its original parent and offset over about one second. While flying, its capsule trigger damages
 * other players, bosses and ObjectHealth objects, gated by TakeDamageInterval. SetDestroy leads to
 * a five-second upward flight, after which the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//飞剑攻击
public class FlySwordGhost : MonoBehaviour {

    [HideInInspector]
    public FlySwordSync m_flySwordSync;

    /// <summary>
    /// Start records the parent and the world-space offset from it; the recall returns the sword to
    /// the parent's position plus this offset.
    /// </summary>
    private Transform m_parentTrans;
    private Vector3 m_firstLocalVec;
    /// <summary>
    /// Seconds since the last hit; it grows in Update and is zeroed by Entercooling.
    /// </summary>
    private float TakeDamage;
    public float TakeDamageInterval = 0.1f;

    BehaviorControl m_BehaviorControl;
    int m_attacksize;
    float m_TakedamageForceSize;
    CapsuleCollider m_collider;

    Coroutine m_CallinSwordcoroutine;

    bool m_isfly;

    bool m_isdestroy;
    bool m_startdestroy;

    void Start () {
        m_parentTrans = this.transform.parent;
        m_firstLocalVec = this.transform.position - this.transform.parent.position;

        m_collider = GetComponent<CapsuleCollider>();
        m_collider.enabled = false;

        m_flySwordSync = GetComponent<FlySwordSync>();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(BehaviorControl behaviorControl, int attacksize, float TakedamageForceSize)
    {
        m_BehaviorControl = behaviorControl;
        m_attacksize = attacksize;
        m_TakedamageForceSize = TakedamageForceSize;
    }

    // Update is called once per frame
    void Update()
    {
        TakeDamage += Time.deltaTime;

        // SetDestroy only raises the flag. The exit coroutine is started here once, guarded by
        // m_startdestroy, and flight control stops from then on.
        if (m_isdestroy && !m_startdestroy)
        {
            StartCoroutine(StartDestroy());
        }

        if (m_isdestroy) return;

        ControllerFlySword();
    }

    /// <summary>
    /// 判断是否能射出飞剑
    /// </summary>
    public bool IsCanSHootFly()
    {
        //手机用
        if (m_BehaviorControl.m_player.m_mobileControl.mslidingSceenController != null)
        {
            // A touch controller is checked first, and a key controller only when there is no
            // touch controller. With neither, flying is allowed.
            SlidingSceenController m_sliding = m_BehaviorControl.m_player.m_mobileControl.mslidingSceenController;
            if (!m_sliding.CanSpecialAttack())
            {
                return false;
            }
        }   //电脑用
        else if (m_BehaviorControl.m_player.m_mobileControl.mkeyController != null)
        {
            KeyController m_keyController = m_BehaviorControl.m_player.m_mobileControl.mkeyController;
            if (!m_keyController.CanSpecialAttack())
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 控制飞剑
    /// </summary>
    void ControllerFlySword()
    {
        if (!CanController()) return;

        if (!IsCanSHootFly())
        {
            // The recall starts only on the frame flying ends, because CallinSword clears m_isfly.
            if (m_isfly)
            {
                CallinSword();
            }
        }
        else
        {

            // Stops an unfinished recall, which would otherwise keep lerping the sword back and
            // reparent it mid-flight.
            if (m_CallinSwordcoroutine != null)
            {
                StopCoroutine(m_CallinSwordcoroutine);
            }

            if (this.transform.parent != null)
            {
                this.transform.SetParent(null);
            }

            m_isfly = true;
            m_collider.enabled = true;
            Fly();
        }
    }

    /// <summary>
    /// 召回飞剑
    /// </summary>
    public void CallinSword()
    {
        m_collider.enabled = false;
        m_isfly = false;
        m_CallinSwordcoroutine = StartCoroutine(CallinSwordIE());
    }

    IEnumerator CallinSwordIE()
    {
        Quaternion raw_rotation = this.transform.rotation;
        Vector3 raw_position = this.transform.position;

        float lerp_tm = 0;
        while (true)
        {
            lerp_tm += Time.deltaTime;

            // The lerp runs from the fixed starting pose, so progress is linear in time; at 60 fps
            // each frame covers about 1/60 of the path until lerp_tm reaches 1.
            this.transform.rotation = Quaternion.Lerp(raw_rotation, m_parentTrans.rotation, lerp_tm);
            this.transform.position = Vector3.Lerp(raw_position, m_parentTrans.position+ m_firstLocalVec, lerp_tm);
            if (lerp_tm >= 1)
            {
                this.transform.rotation = m_parentTrans.rotation;
                this.transform.SetParent(m_parentTrans);
                break;
            }
            yield return null;
        }

        // A null handle tells ControllerFlySword there is no recall left to stop.
        m_CallinSwordcoroutine = null;
    }

    /// <summary>
    /// 飞走
    /// </summary>
    public void Fly()
    {
        Vector3 m_weaponForword = m_BehaviorControl.m_weapon.transform.forward;

        Quaternion m_rote = Quaternion.LookRotation(m_weaponForword);
        // z is flattened to 0 every frame. The sword turns toward the weapon's forward with factor
        // 10*deltaTime and moves 10 units per second along its own forward.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

        transform.rotation = Quaternion.Lerp(transform.rotation, m_rote, Time.deltaTime * 10);

        transform.Translate(transform.forward * Time.deltaTime * 10, Space.World);
    }

    public void SetDestroy()
    {
        transform.SetParent(null);
        m_isdestroy = true;
    }

    IEnumerator StartDestroy()
    {
        m_startdestroy = true;
        float time = 0;
        // Removing FlySwordSync ends its Update, so that component no longer sends or moves the
        // sword during the exit.
        Destroy(m_flySwordSync);
        // Points forward up and flies at 20 units per second for 5 seconds, about 100 units,
        // before being destroyed.
        this.transform.rotation = Quaternion.LookRotation(Vector3.up, Vector3.right);
        while (time < 5)
        {
            time += Time.deltaTime;

            this.transform.Translate(this.transform.forward * Time.deltaTime * 20, Space.World);
            yield return null;
        }
        Destroy(this.gameObject);
    }


    void OnTriggerStay(Collider other)
    {
        if (m_BehaviorControl == null)
        {
            return;
        }
        player Myself = m_BehaviorControl.m_player;
        if (Myself == null)
        {
            return;
        }
        if (TakeDamage < TakeDamageInterval)
        {
            return;
        }

        //玩家
        if (other.tag == "Rigidbodys")
        {
            // The target is found through the hit collider's root; hitting the owner itself is
            // ignored.
            player enemy = other.transform.root.GetComponent<player>();
            if (enemy == Myself)
            {
                return;
            }

            StartCoroutine(Entercooling());

            int clipindex = other.transform.GetComponent<RigidBodyIndexHolder>().Index; ;

            Vector3 m_forward = transform.forward;

            //掉血
            enemy.m_healthHandle.PlayerSendTakeDamage(m_attacksize,
                m_BehaviorControl.m_weapon.gameObject,m_forward, clipindex,
                m_TakedamageForceSize,true);

        }

        //BOSS
        BossBase bb = other.transform.GetComponent<BossBase>();
        // These checks are independent of the player branch, so a collider carrying several of
        // these components is damaged by each.
        if (bb != null)
        {
            StartCoroutine(Entercooling());
            bb.ReduceHp(m_attacksize);
        }
        //一般物体
        ObjectHealth mu = other.transform.GetComponent<ObjectHealth>();
        if (mu != null)
        {
            StartCoroutine(Entercooling());
            mu.ReduceHp(m_attacksize);
        }
        

    }

    /// <summary>
    /// The timer is zeroed only after a one-frame wait, so other trigger callbacks in the same step
    /// still pass the gate.
    /// </summary>
    IEnumerator Entercooling()
    {
        yield return null;
        TakeDamage = 0;
    }

    /// <summary>
    /// 能控制
    /// </summary>
    public bool CanController()
    {
        // Returns false without an owner or player, otherwise the player's canControl result.
        // FlySwordSync uses this to choose between sending and following.
        if (m_BehaviorControl == null)
        {
            return false;
        }

        if (m_BehaviorControl.m_player==null)
        {
            return false;
        }

        return m_BehaviorControl.m_player.canControl();
    }
}
