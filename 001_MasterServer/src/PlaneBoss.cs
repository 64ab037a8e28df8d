/*
 * Plane boss whose server runs a timed loop that patrols between two points and broadcasts
 * numbered animation steps. Plane_NetShootBullet turns those steps into Spine animations and
 * volleys of bullets fired from the cannon bones. Health is cut on the server in ReduceHp and sent
 * out as a message. ReceiveHp then either destroys the boss and drops a random weapon on the
 * server, or on clients flashes the skeleton, adds damage prefabs at HP thresholds and plays the
 * destroy effect. Clients return from Start early, so the loop and patrol movement run on the
 * server alone.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlaneBoss : BossBase
{
    // 子弹数
    public int m_OneStepbulletCount;
    // 波数
    public int m_OneStepbulletWave;
    // 巡逻的左边点
    public Transform m_leftpatrolPos;
    // 巡逻的右边点
    public Transform m_rightpatrolPos;
    // 巡逻飞行速度
    public float m_FlySpeed;
    public Transform[] m_MaoyanTrans;
    public GameObject m_maoyanprefab;
    public GameObject m_Destroyeffect;
    /// <summary>
    /// Drop candidates for CreateWeapon; an empty list means nothing drops.
    /// </summary>
    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();
    SkeletonAnimation skeletonAnimation;
    Spine.AnimationState spineAnimationState;
    Transform m_SkeletonAnimationTrans;
    string m_LeftIdleEvent = "feiji1";
    string m_LeftEvent = "feiji2";
    string m_LeftMiddleEvent = "feiji3";

    string m_RightIdleEvent = "feiji4";
    string m_RightEvent = "feiji5";
    string m_RightMiddleEvent = "feiji6";

    GameObject m_BulletPrefab;
    GameObject m_shootBulletEffect;
    Vector3 m_GunLeftPos;
    Vector3 m_GunLeftMidPos;

    bool m_bBeginLeftpatrol = false;
    bool m_bBeginRightpatrol = false;
    bool m_IsServer = false;
    int m_Hp;
    void Start()
    {
        m_Hp = m_MaxHp;
        m_SkeletonAnimationTrans = transform.GetChild(0);
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.state;
        // Loaded before the server check, so ShootBullet has its prefabs on any peer.
        m_BulletPrefab = Resources.Load<GameObject>("Prefabs/Enemy/BossPlane/planeBullet");
        m_shootBulletEffect = Resources.Load<GameObject>("Prefabs/Enemy/BossPlane/ShootBulletEffect");
        m_IsServer = CommonConstants.isServer;
        if (!m_IsServer)
            return;
        StartCoroutine("SpawnBullet");
    }


    public override void Update()
    {
        base.Update();
        if (!m_IsServer)
            return;
        if (m_bBeginLeftpatrol)
        {
            // Lerp by m_FlySpeed * deltaTime closes a fixed fraction of the remaining gap each
            // frame, so the boss eases in and never quite arrives; the 0.1 check snaps it onto the
            // point. With a speed of 2 at 60 fps it covers about 3% of the gap per frame.
            transform.position = Vector3.Lerp(transform.position, m_leftpatrolPos.position, m_FlySpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, m_leftpatrolPos.position) < 0.1f)
                transform.position = m_leftpatrolPos.position;
        }
        if (m_bBeginRightpatrol)
        {

            transform.position = Vector3.Lerp(transform.position, m_rightpatrolPos.position, m_FlySpeed * Time.deltaTime);
            if (Vector3.Distance(transform.position, m_rightpatrolPos.position) < 0.1f)
                transform.position = m_rightpatrolPos.position;
        }
    }

    /// <summary>
    /// Indices 0 and 1 only set looping idle animations. Indices 2 to 5 fire from a cannon slot at
    /// pitches of 60, 80, 100 and 120 degrees, sweeping the aim one step at a time.
    /// </summary>
    public override void Plane_NetShootBullet(int Animateindex)
    {
        switch (Animateindex)
        {
            case 0:
                spineAnimationState.SetAnimation(0, m_LeftIdleEvent, true);
                break;
            case 1:
                spineAnimationState.SetAnimation(0, m_RightIdleEvent, true);
                break;
            case 2:
                // The bone position is read at the moment of firing, so shots leave from where the
                // cannon is drawn.
                m_GunLeftPos = skeletonAnimation.skeleton.FindSlot("cannon_2").Bone.GetWorldPosition(m_SkeletonAnimationTrans);
                StartCoroutine(ShootBullet(m_LeftEvent, m_GunLeftPos, Quaternion.Euler(60, -90, -90)));
                break;
            case 3:
                m_GunLeftMidPos = skeletonAnimation.skeleton.FindSlot("cannon_3").Bone.GetWorldPosition(m_SkeletonAnimationTrans);
                StartCoroutine(ShootBullet(m_LeftMiddleEvent, m_GunLeftMidPos, Quaternion.Euler(80, -90, -90)));
                break;
            case 4:
                m_GunLeftMidPos = skeletonAnimation.skeleton.FindSlot("cannon_3").Bone.GetWorldPosition(m_SkeletonAnimationTrans);
                StartCoroutine(ShootBullet(m_RightMiddleEvent, m_GunLeftMidPos, Quaternion.Euler(100, -90, -90)));
                break;
            case 5:
                m_GunLeftPos = skeletonAnimation.skeleton.FindSlot("cannon_2").Bone.GetWorldPosition(m_SkeletonAnimationTrans);
                StartCoroutine(ShootBullet(m_RightEvent, m_GunLeftPos, Quaternion.Euler(120, -90, -90)));
                break;
        }
    }
    /// <summary>
    /// Runs m_OneStepbulletWave waves of m_OneStepbulletCount shots 0.3 s apart, with a 0.5 s pause
    /// after each wave, and restarts the firing animation for each wave.
    /// </summary>
    IEnumerator ShootBullet(string AnimateName, Vector3 ShootPos, Quaternion quaternion)
    {
        for (int j = 0; j < m_OneStepbulletWave; j++)
        {
            spineAnimationState.SetAnimation(0, AnimateName, true);
            for (int i = 0; i < m_OneStepbulletCount; i++)
            {
                Instantiate(m_BulletPrefab, ShootPos, quaternion);
                Instantiate(m_shootBulletEffect, ShootPos, quaternion);
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator SpawnBullet()
    {
        // One cycle is a 3 s left patrol, firing steps 2 to 5, a 3 s right patrol, then firing
        // steps 5 to 2. Each wait after a firing step equals ShootBullet's duration, (0.3 × count
        // + 0.5) × waves, so the next step starts as the volley ends; with 5 bullets and 2 waves
        // that is (1.5 + 0.5) × 2 = 4 s.
        yield return new WaitForSeconds(1);
        while (true)
        {
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 0);
            // The flag is true only during the 3 s wait, so Update moves the boss toward the point
            // for that window and leaves it wherever it got to.
            m_bBeginLeftpatrol = true;
            yield return new WaitForSeconds(3);
            m_bBeginLeftpatrol = false;
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 2);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 3);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 4);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 5);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 1);
            m_bBeginRightpatrol = true;
            yield return new WaitForSeconds(3);
            m_bBeginRightpatrol = false;
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 5);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 4);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 3);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
            pClientMsgPlaneBoss.getMe().SendAnimate(m_uuid, 2);
            yield return new WaitForSeconds((float)(((0.3 * m_OneStepbulletCount) + 0.5) * m_OneStepbulletWave));
        }
    }

    public override void ReduceHp(int damage)
    {
        // Only the server changes health, and not while isdamage is set.
        if (!CommonConstants.isServer || isdamage)
        {
            return;
        }
        base.ReduceHp(damage);
        // Health is clamped at zero before it is stored and sent, so 20 HP taking 30 damage
        // reports 0.
        int num = m_Hp - damage;
        if (num <= 0) num = 0;
        m_Hp = num;
        pClientMsgPlaneBoss.getMe().SendHp(m_uuid, num);
    }
    public void ReceiveHp(int Hp)
    {
        m_Hp = Hp;
        if (m_IsServer)
        {
            if (m_Hp > 0)
                return;
            // Destroy is deferred to the end of the frame, so CreateWeapon still reads this
            // transform's position.
            Destroy(transform.parent.gameObject);
            CreateWeapon();
        }
        else
        {
            // With m_MaxHp 100, any HP above 70 only flashes. From 30 to 70 a damage prefab is
            // added at point 0, and from 1 to 29 at points 1 and 2; the childCount checks stop
            // repeat hits from stacking copies.
            if (m_Hp > m_MaxHp * 0.7)
                 StartCoroutine(Flashing());
            else if (m_Hp <= m_MaxHp * 0.7 && m_Hp >= m_MaxHp * 0.3)
            {
                 StartCoroutine(Flashing());
                if (m_MaoyanTrans[0].childCount == 0)
                    Instantiate(m_maoyanprefab, m_MaoyanTrans[0]);
            }
            else if (m_Hp > 0 && m_Hp < m_MaxHp * 0.3)
            {
                 StartCoroutine(Flashing());
                if (m_MaoyanTrans[1].childCount == 0)
                    Instantiate(m_maoyanprefab, m_MaoyanTrans[1]);
                if (m_MaoyanTrans[2].childCount == 0)
                    Instantiate(m_maoyanprefab, m_MaoyanTrans[2]);
            }
            else if (m_Hp <= 0)
            {
                Destroy(transform.parent.gameObject);
                Instantiate(m_Destroyeffect, transform.position, Quaternion.identity);
            }
        }
    }
    IEnumerator Flashing()
    {
        StopCoroutine("Flashing");
        // The loop runs once: red for 0.04 s, then back to white.
        for (int i = 0; i < 1; i++)
        {
            skeletonAnimation.Skeleton.SetColor(UnityEngine.Color.red);
            yield return new WaitForSeconds(0.04f);
            skeletonAnimation.Skeleton.SetColor(UnityEngine.Color.white);
            yield return new WaitForSeconds(0.04f);
        }
    }

    void CreateWeapon()
    {
        if (!m_IsServer)
            return;
        if (m_E_WeaponTypes.Count == 0)
            return;
        // Int Random.Range excludes its upper bound, so any list index from 0 to Count - 1 can be
        // picked.
        int num = Random.Range(0, m_E_WeaponTypes.Count);
        E_WeaponType E_WeaponType = m_E_WeaponTypes[num];
        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(), E_WeaponType, transform.position);
    }
}
