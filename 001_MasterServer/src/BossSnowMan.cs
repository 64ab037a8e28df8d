/*
 * Implements a snowman boss that throws snowballs on a server-driven timer. On the server,
 * SpawnSnowBall requests the attack through pClientMsgBossSnowMan every three seconds.
 * SnowMan_SetAnimation plays the attack and creates a networked snowball under the given id.
 * Update holds a new snowball between the hands until its SnowAI flag is set. It also flips the
 * boss and the throw direction by the side of m_MoveObj. HP follows a server-authoritative path:
 * ReduceHp on the server, then ReceiveHp on each peer.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using System.Collections;

public class BossSnowMan : BossBase 
{
    public Transform m_MoveObj;
    public GameObject m_deatheffect;
    /// <summary>
    /// Holds the snowball currently held. The field is static, so every BossSnowMan shares it.
    /// SnowAI sets it to null once the ball is thrown.
    /// </summary>
    public static GameObject m_SnowBall;

    private SkeletonAnimation skeletonAnimation;
    private Spine.AnimationState spineAnimationState;
    private Vector3 m_Hand01;
    private Vector3 m_Hand02;
    private Vector3 m_SpawnPos;

    /// <summary>
    /// The attack animation, played once on track 0.
    /// </summary>
    private string m_AttackEvent = "geimeimei";

    private GameObject m_SnowBallPrefab;
    private Collider m_collider;

    private bool m_IsServer;
    private Coroutine m_FlashCoroutine;
    private int m_Hp;

    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();

    // Use this for initialization
    void Start()
    {
        m_Hp = m_MaxHp;
        m_collider = GetComponent<Collider>();
        //spine动画初始化赋值
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.state;

        m_SnowBallPrefab = Resources.Load<GameObject>("Prefabs/Enemy/BossSnowMan/SnowBall");

        m_IsServer = CommonConstants.isServer;
        // Only the server runs the spawn loop.
        if(!m_IsServer)
        {
            return;
        }

        StartCoroutine(SpawnSnowBall());
    }
	
	// Update is called once per frame
	public override void Update () 
    {
        base.Update();
        // The spawn point is the midpoint of the two hand bones. For example, hands at (1,2,0) and
        // (3,2,0) give (2,2,0).
        m_Hand01 = skeletonAnimation.skeleton.FindSlot("hand_01").Bone.GetWorldPosition(this.transform);
        m_Hand02 = skeletonAnimation.skeleton.FindSlot("hand_02").Bone.GetWorldPosition(this.transform);
        m_SpawnPos = (m_Hand01 + m_Hand02) / 2;

        // Keeps the ball in the hands until SnowAI sets flag.
        if (m_SnowBall != null)
        {
            SnowAI snowai = m_SnowBall.GetComponent<SnowAI>();
            if(snowai && !snowai.flag)
            {
                m_SnowBall.transform.position = m_SpawnPos;
            }
        }

        // When m_MoveObj is at positive x, the boss is flipped to scale 0.4 and the ball gets a
        // leftward x speed. Otherwise the scale is -0.4 with a rightward speed. In that second
        // branch, the scale changes only while a ball is held.
        if (m_MoveObj.position.x > 0)
        {
            this.transform.localScale = new Vector3(0.4f, 1, 1);
            //判断m_SnowBall是否已经销毁了，如果已经销毁过了就没必要再这样做了
            if (m_SnowBall != null)
            {
                SnowAI snowai = m_SnowBall.GetComponent<SnowAI>();
                if (snowai)
                {
                    // The speed is re-rolled every frame until SnowAI sets m_SnowBall to null.
                    snowai.SetLeftSpeed_x();
                }
            }
        }
        else if (m_MoveObj.position.x <= 0)
        {
            if (m_SnowBall != null)
            {
                this.transform.localScale = new Vector3(-0.4f, 1, 1);
                SnowAI snowai = m_SnowBall.GetComponent<SnowAI>();
                if (snowai)
                {
                    snowai.SetRightSpeed_x();
                }
            }
        }
    }

    /// <summary>
    /// The loop waits 1 s, sends the request and waits 2 s. That gives one request every 3 s for as
    /// long as the object lives.
    /// </summary>
    IEnumerator SpawnSnowBall()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            pClientMsgBossSnowMan.getMe().SendSetAnimate(this.m_uuid);
            yield return new WaitForSeconds(2);
        }
    }


    /// <summary>
    /// Creates the ball at the current hand midpoint and binds its NetworkSyncObject to uuid before
    /// Init. Collisions between the ball and the boss's own collider are ignored.
    /// </summary>
    public override void SnowMan_SetAnimation(long uuid)
    {
        spineAnimationState.SetAnimation(0, m_AttackEvent, false);
        m_SnowBall = Instantiate(m_SnowBallPrefab, m_SpawnPos, Quaternion.Euler(0, 90, 0));
        NetworkSyncObject synObj = m_SnowBall.FetchComponent<NetworkSyncObject>();
        synObj.InitNetworkIndex(uuid);
        synObj.Init();

        Collider m_bulletCollider = m_SnowBall.GetComponent<Collider>();
        Physics.IgnoreCollision(m_bulletCollider, m_collider);
    }

    /// <summary>
    /// Runs on the server only and is skipped while isdamage is set. HP is clamped at 0 and then
    /// broadcast.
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
        pClientMsgBossSnowMan.getMe().SendHp(this.m_uuid, hp);
    }

    /// <summary>
    /// The server handles only death (destroy plus drop). Other peers flash, and at 0 they spawn
    /// the death effect and destroy the parent.
    /// </summary>
    public void ReceiveHp(int Hp)
    {
        m_Hp = Hp;
        if (m_IsServer)
        {
            if (m_Hp <= 0)
            {
                Destroy(this.transform.parent.gameObject);
                CreateWeapon();
            }
            return;
        }

        if (m_FlashCoroutine != null)
        {
            StopCoroutine(m_FlashCoroutine);
        }
        m_FlashCoroutine = StartCoroutine(Flashing());

        if (m_Hp <= 0)
        {
            // The death effect uses the prefab's own rotation.
            Instantiate(m_deatheffect, transform.position, m_deatheffect.transform.rotation);
            Destroy(this.transform.parent.gameObject);
        }
    }
    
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
        if (!m_IsServer)
        {
            return;
        }

        if (m_E_WeaponTypes.Count == 0)
        {
            return;
        }
        // The index runs from 0 to Count-1, because the integer upper bound is excluded.
        var rand = UnityEngine.Random.Range(0, m_E_WeaponTypes.Count);
        E_WeaponType weaponType = m_E_WeaponTypes[rand];

        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(), weaponType, transform.position);
    }
}
