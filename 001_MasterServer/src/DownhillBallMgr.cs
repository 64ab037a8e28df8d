/*
 * Spawns balls at one point using a coroutine. After an initial delay it instantiates the prefab
 * loaded from Resources, then waits and shortens the interval each round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DownhillBallMgr : MonoBehaviour
{
    public Transform m_SpawnPos;
    public float m_startSpawnBall;   /// 开始召唤球的时间
    public float m_SpawnCount;	/// 召唤球的数量
    public float m_SpawnBallRate;	/// 每隔三秒召唤球

    private GameObject m_balloon;   /// 球刚体

    private void Start()
    {

        m_balloon = Resources.Load<GameObject>("Prefabs/Scene/LavaScene/BigfireBallObj_下坡");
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
            Instantiate(m_balloon, m_SpawnPos.position, Quaternion.identity);
            yield return new WaitForSeconds(m_SpawnBallRate);
            // The interval drops 0.3 s per spawn and is clamped to 4–8 s. Starting from 5 s, the
            // waits go 5, 4.7, 4.4, 4.1, then stay at 4.
            m_SpawnBallRate-=0.3f;
            m_SpawnBallRate = Mathf.Clamp(m_SpawnBallRate, 4, 8);
        }

    }

}
