/*
 * Spawns falling balls using a coroutine, each at a random one of m_SpawnPos and tilted by a
 * random pitch. After an initial delay it spawns m_SpawnCount balls, shortening the wait each
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingBallMgr : MonoBehaviour
{

    public float m_startSpawnBall;   /// 开始召唤球的时间
    public float m_SpawnCount;	/// 召唤球的数量
    public float m_SpawnBallRate;	/// 每隔三秒召唤球

    public Transform[] m_SpawnPos;	///生成地点
    private GameObject m_balloon;   /// 球刚体

    private void Start()
    {

        m_balloon = Resources.Load<GameObject>("Prefabs/sceneObj/FallingBall");
        StartCoroutine(SpawnFireBall());

    }
	
    /// <summary>
    /// 生成掉落球
    /// </summary>
    /// <returns></returns>
    IEnumerator SpawnFireBall()
    {
        yield return new WaitForSeconds(m_startSpawnBall);
        for (int i = 0; i < m_SpawnCount; i++)
        {

            // Integer Random.Range excludes the maximum, so the angle is a whole number from 60 to
            // 119.
            float SpawnAngle = Random.Range(60, 120);

            Instantiate(m_balloon, m_SpawnPos[Random.Range(0,m_SpawnPos.Length)].position, Quaternion.Euler(SpawnAngle, 90, 90));
            yield return new WaitForSeconds(m_SpawnBallRate);
            // The wait shrinks by 0.3 s per spawn, clamped to 2.5–8 s.
            m_SpawnBallRate-=0.3f;
            m_SpawnBallRate = Mathf.Clamp(m_SpawnBallRate, 2.5f, 8);
        }

    }


}
