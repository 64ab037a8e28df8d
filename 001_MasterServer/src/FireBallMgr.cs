/*
 * On the server only, after m_startSpawnBall seconds it sends m_SpawnCount fire-ball create
 * requests of m_fireBallType at this position, facing yaw 90, with a wait between each. Clients
 * start nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireBallMgr : MonoBehaviour
{
    public int m_SpawnCount;	/// 召唤球的数量
    public float m_startSpawnBall;   /// 开始召唤球的时间
    public float m_SpawnBallRate;	/// 每隔三秒召唤球

    public E_SenceObjType m_fireBallType;   /// 生产的火球类型

    void Start()
    {
        if (!CommonConstants.isServer) {
            return;
        }
        StartCoroutine(SpawnFireBall());
    }
	
    /// <summary>
    /// 生成燃烧球
    /// </summary>
    /// <returns></returns>
    IEnumerator SpawnFireBall()
    {
        yield return new WaitForSeconds(m_startSpawnBall);
        for (int i = 0; i < m_SpawnCount; i++)
        {
            clientMsgCreateOBj.getMe().SendCreateFireBallToPserver(m_fireBallType, this.transform.position,Quaternion.Euler(0, 90, 0));
            yield return new WaitForSeconds(m_SpawnBallRate);
            // The decrement comes after each wait, so a 3 s start waits 3, 2.5, 2, 1.5 s.
            m_SpawnBallRate-=0.5f;
        }
    }

}
