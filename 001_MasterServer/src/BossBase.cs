/*
 * Base behaviour for networked bosses. It reads its id from the NetworkSyncObject on the same
 * object and keeps a 0.2-second damage flag that subclasses check so they can ignore repeated
 * hits. It also declares empty virtual hooks that particular boss types override to react to their
 * own network messages. Subclasses that override Awake, Update or ReduceHp call the base version
 * so this setup and cooldown still run.
 */
using UnityEngine;

/// <summary>
/// Boss类
/// </summary>
public class BossBase : MonoBehaviour
{

    private NetworkSyncObject m_NetworkSyncObject;
    /// <summary>
    /// Boss组件UUID
    /// </summary>
    public long m_uuid = -1;
    /// <summary>
    /// Boss最大血量
    /// </summary>
    public int m_MaxHp = 100;

    public virtual void Awake()
    {
        m_NetworkSyncObject = this.GetComponent<NetworkSyncObject>();
    }

    /// <summary>
    /// Seconds since the last accepted hit; it only advances while isdamage is set.
    /// </summary>
    float time;

    protected bool isdamage;

    public virtual void Update()
    {
        if (m_uuid == -1)
        {
            // -1 means the id has not been taken yet. The id is copied on the first Update instead
            // of in Awake, and is not read again once it is set.
            m_uuid = m_NetworkSyncObject.m_Index;
        }

        if (isdamage)
        {
            time += Time.deltaTime;
            // Example: at 60 fps (about 0.0167 s per frame) the flag clears on the 13th frame
            // after the hit.
            if (time > 0.2f)
            {
                time = 0;
                isdamage = false;
            }
        }

    }

    public virtual void ReduceHp(int damage)
    {
        // Only the server starts the cooldown, so on clients isdamage stays false.
        if (CommonConstants.isServer == false)
        {
            return;
        }
        if (isdamage)
        {
            return;
        }
        else
        {
            time = 0;
            isdamage = true;
        }
    }

    public virtual void Robot_SetUUid(long Eye01Lazer_uuid, long Eye02Lazer_uuid, long Missile_uuid)
    {

    }
    public virtual void Robot_SetGearEvent()
    {
    }
    public virtual void Robot_SeteyeEvent()
    {
    }
    public virtual void Robot_SetMissileEvent()
    {
    }

    public virtual void Plane_NetShootBullet(int Animateindex)
    {

    }

    public virtual void Shark_ChangeState(int e_SharkState)
    {

    }
    public virtual void SnowMan_SetAnimation(long uuid)
    {

    }

    public virtual void LavaTortoise_ChangeState(int State, int i)
    {

    }
}
