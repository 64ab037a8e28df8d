/*
 * Robot boss whose server loop broadcasts gear, eye and missile events. The matching
 * Robot_Set*Event overrides play Spine animations, and the eye and missile ones spawn
 * network-synced lasers and a missile as the animation starts. Each peer makes its own ids in
 * Start; once m_uuid is assigned the ids are sent once, and Robot_SetUUid overwrites the local
 * ones with the received ids. Update keeps reading bone positions so the gear transform and live
 * lasers follow the animation. Health follows the plane boss's pattern of a server cut, a
 * broadcast and ReceiveHp, with a skin change below half health.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Robot : BossBase
{
    public Transform[] m_MaoyanTrans;
    public GameObject m_maoyanxiaoprefab;
    public GameObject m_maoyandaprefab;
    public GameObject m_Destroyeffect;
    public List<E_WeaponType> m_E_WeaponTypes = new List<E_WeaponType>();
    SkeletonAnimation skeletonAnimation;
    Spine.AnimationState spineAnimationState;
    Spine.Skeleton skeleton;
    Vector3 m_eye01Pos;
    Vector3 m_eye02Pos;
    Vector3 m_GearPos;
    Vector3 m_MissilePos;
    float m_AimationRate;
    GameObject m_curEye01Lazer;
    GameObject m_curEye02Lazer;
    GameObject m_Lazer;
    GameObject bossdaodan;
    Transform m_gearPos;
    Transform Robottrans;
    Collider m_collider;

    long m_curEye01Lazer_uuid = -1;
    long m_curEye02Lazer_uuid = -1;
    long m_Missile_uuid = -1;

    string m_gearEvent = "gear animation";
    string m_eyeEvent = "head animation";
    string m_MissileEvent = "machine gun animation";

    string gear="gear";
    string Machinegun = "Machine gun";

    /// <summary>
    /// Set once the ids have been sent, so they go out a single time.
    /// </summary>
    bool m_IsSyncuuid;
    Coroutine m_FlashCoroutine;
    int m_Hp;
    void Start()
    {
        m_Hp = m_MaxHp;
        m_collider = GetComponent<Collider>();
        Robottrans =transform.GetChild(0);
        Debug.Log(Robottrans.name);
        m_gearPos= transform.Find("Robot/gear");
        bossdaodan = Resources.Load<GameObject>("Prefabs/Enemy/BossRobot/Boss导弹");
        m_Lazer = Resources.Load<GameObject>("Prefabs/Enemy/BossRobot/LaserLight");
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        skeletonAnimation.Skeleton.SetSkin("posun1");
        // Generated on every peer; Robot_SetUUid may overwrite them with ids received later.
        m_curEye01Lazer_uuid = CreateUUID.CreateID();
        m_curEye02Lazer_uuid= CreateUUID.CreateID();
        m_Missile_uuid = CreateUUID.CreateID();
        if (!CommonConstants.isServer)
            return;
        StartCoroutine(SetEvent());
    }
    public override void Update()
    {
        base.Update();
        if (m_uuid != -1 && !m_IsSyncuuid)
        {
            pClientMsgBossRobot.getMe().SendUUID(m_uuid, m_curEye01Lazer_uuid, m_curEye02Lazer_uuid, m_Missile_uuid);
            m_IsSyncuuid = true;
        }
        // The animation state is fetched lazily here and is used by the event overrides below.
        if (spineAnimationState == null)
            spineAnimationState = skeletonAnimation.AnimationState;
        m_eye01Pos = skeletonAnimation.skeleton.FindSlot("eye_01").Bone.GetWorldPosition(Robottrans);
        m_eye02Pos = skeletonAnimation.skeleton.FindSlot("eye_02").Bone.GetWorldPosition(Robottrans);
        // The slot names come from fields because ReceiveHp swaps them for the damaged skin's
        // slots.
        m_GearPos = skeletonAnimation.skeleton.FindSlot(gear).Bone.GetWorldPosition(Robottrans);
        m_MissilePos = skeletonAnimation.skeleton.FindSlot(Machinegun).Bone.GetWorldPosition(Robottrans);
        m_gearPos.position = m_GearPos;
        // The lasers are pinned to the eye bones with z forced to 0.
        if (m_curEye01Lazer)
            m_curEye01Lazer.transform.position = new Vector3(m_eye01Pos.x, m_eye01Pos.y, 0);
        if (m_curEye02Lazer)
           m_curEye02Lazer.transform.position = new Vector3(m_eye02Pos.x, m_eye02Pos.y, 0);
    }
    IEnumerator SetEvent()
    {
        while(true)
        {
            // Int Random.Range excludes its max, so the pause after the missile is 2 or 3 s and a
            // full cycle lasts 12 or 13 s.
            m_AimationRate = Random.Range(2, 4);

            yield return new WaitForSeconds(1);
            pClientMsgBossRobot.getMe().SendGearEvent(m_uuid);

            yield return new WaitForSeconds(4);
            pClientMsgBossRobot.getMe().SendeyeEvent(m_uuid);

            yield return new WaitForSeconds(5);
            pClientMsgBossRobot.getMe().SendMissileEvent(m_uuid);

            yield return new WaitForSeconds(m_AimationRate);
        }
    }
    public override void Robot_SetUUid(long Eye01Lazer_uuid, long Eye02Lazer_uuid, long Missile_uuid)
    {
        m_curEye01Lazer_uuid = Eye01Lazer_uuid;
        m_curEye02Lazer_uuid = Eye02Lazer_uuid;
        m_Missile_uuid = Missile_uuid;
    }
    public override void Robot_SetMissileEvent()
    {
        // The Start handler is attached only around this SetAnimation call and removed right
        // after, so SpawnMissile reacts only to a start event raised within that call; the name
        // check filters out other animations.
        spineAnimationState.Start += SpawnMissile;
        spineAnimationState.SetAnimation(0, m_MissileEvent, false);
        spineAnimationState.Start -= SpawnMissile;
    }
    private void SpawnMissile(Spine.TrackEntry t)
    {
        if (t.animation.name == m_MissileEvent)
        {
            // Spawns the missile one unit left of the gun bone at depth 0, facing -90 degrees yaw,
            // and reuses the shared missile id each time.
            GameObject Missle = Instantiate(bossdaodan, new Vector3(((m_MissilePos - Vector3.right).x), ((m_MissilePos - Vector3.right).y), 0), Quaternion.Euler(0, -90, 0));
            Collider missle_collider = Missle.GetComponent<Collider>();
            NetworkSyncObject networksync = Missle.FetchComponent<NetworkSyncObject>();
            networksync.InitNetworkIndex(m_Missile_uuid);
            networksync.Init();
            // Ignoring the boss's own collider keeps the new missile from hitting the body it
            // spawned from.
            Physics.IgnoreCollision(m_collider, missle_collider);
        }
    }

    public override void Robot_SetGearEvent()
    {
        spineAnimationState.SetAnimation(0, m_gearEvent, false);
    }
    public override void Robot_SeteyeEvent()
    {
        spineAnimationState.Start += SpawnLazer;
        spineAnimationState.SetAnimation(0, m_eyeEvent, false);
        spineAnimationState.Start -= SpawnLazer;
    }
    private void SpawnLazer(Spine.TrackEntry t)
    {
        if (t.animation.name == m_eyeEvent)
        {
            // Both lasers are kept in fields so Update can move them and ReceiveHp can destroy
            // them.
            m_curEye01Lazer = Instantiate(m_Lazer, m_eye01Pos, Quaternion.Euler(0, 90, 0));
            var LazerNetSync = m_curEye01Lazer.FetchComponent<NetworkSyncObject>();
            LazerNetSync.InitNetworkIndex(m_curEye01Lazer_uuid);
            LazerNetSync.Init();

            m_curEye02Lazer = Instantiate(m_Lazer, m_eye02Pos, Quaternion.Euler(0, 90, 0));
            NetworkSyncObject LazerNetSync2 = m_curEye02Lazer.FetchComponent<NetworkSyncObject>();
            LazerNetSync2.InitNetworkIndex(m_curEye02Lazer_uuid);
            LazerNetSync2.Init();
        }
    }

    public override void ReduceHp(int damage)
    {
        // The same server-only, zero-clamped cut as the plane boss, sent through the robot's own
        // message channel.
        if (!CommonConstants.isServer || isdamage)
        {
            return;
        }
        base.ReduceHp(damage);
        int num = m_Hp - damage;
        if (num <= 0) num = 0;
        m_Hp = num;
        pClientMsgBossRobot.getMe().SendHp(m_uuid, num);
    }
    public void ReceiveHp(int Hp)
    {
        m_Hp = Hp;
        if (CommonConstants.isServer)
        {
            if (m_Hp > 0)
                return;
            Destroy(transform.gameObject);
            CreateWeapon();
        }
        else
        {
            // The previous flash is stopped through its stored handle, so rapid hits restart it
            // instead of running several at once.
            if (m_FlashCoroutine != null)
            {
                StopCoroutine(m_FlashCoroutine);
            }
            m_FlashCoroutine = StartCoroutine(Flashing());

            // Below half health the damaged skin is used, and the slot names that Update reads
            // change to match. With m_MaxHp 200, HP 80 swaps the skin and, being 40%, also adds
            // small damage prefabs at points 2 and 3.
            if(m_Hp< m_MaxHp*0.5f)
            {
                skeletonAnimation.Skeleton.SetSkin("posun2");
                Machinegun = "Machine gun_1";
                gear = "gear_1";
            }


            if (m_Hp <= m_MaxHp * 0.7 && m_Hp >= m_MaxHp * 0.3)
            {
                if (m_MaoyanTrans[2].childCount == 0)
                    Instantiate(m_maoyanxiaoprefab, m_MaoyanTrans[2]);
                if (m_MaoyanTrans[3].childCount == 0)
                    Instantiate(m_maoyanxiaoprefab, m_MaoyanTrans[3]);
            }
            else if (m_Hp > 0 && m_Hp < m_MaxHp * 0.3)
            {
                if (m_MaoyanTrans[0].childCount == 0)
                    Instantiate(m_maoyanxiaoprefab, m_MaoyanTrans[0]);
                if (m_MaoyanTrans[1].childCount == 0)
                    Instantiate(m_maoyanxiaoprefab, m_MaoyanTrans[1]);
            }
            else if (m_Hp <= 0)
            {
                // The lasers were instantiated without a parent, so they are destroyed explicitly
                // before the boss.
                if (m_curEye02Lazer)
                    Destroy(m_curEye02Lazer);
                if (m_curEye01Lazer)
                    Destroy(m_curEye01Lazer);
                Destroy(transform.gameObject);
                Instantiate(m_Destroyeffect, transform.position, Quaternion.identity);
            }
        }
    }
    IEnumerator Flashing()
    {
        StopCoroutine("Flashing");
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
        if (!CommonConstants.isServer)
            return;
        if (m_E_WeaponTypes.Count == 0)
            return;
        int num = Random.Range(0, m_E_WeaponTypes.Count);
        E_WeaponType E_WeaponType = m_E_WeaponTypes[num];
        pClientMsgDropWeapon.getMe().SendWeaponDropToAllClient(CreateUUID.CreateID(), E_WeaponType, transform.position);
    }
}
