/*
 * After an initial delay, spawns m_SpawnCount waves of bombs locally at random spawn points. The
 * pause between waves shrinks by 0.3 s each time and is held between 2.5 and 8 s.
 */
using System.Collections;
using UnityEngine;

public class BoomSpawnMgr : MonoBehaviour
{
    public Transform[] SpawnPos;
    public float m_startSpawnBall;
    public float m_SpawnCount;
    public float m_SpawnBallRate;
    private GameObject m_boom;

    // Use this for initialization
    void Start()
    {
        m_boom = Resources.Load<GameObject>("Prefabs/sceneObj/BoomCase1");
        StartCoroutine(SpawnBoom());
    }

    IEnumerator SpawnBoom()
    {
        yield return new WaitForSeconds(m_startSpawnBall);
        for (int j = 0; j < m_SpawnCount; j++)
        {
            // The upper bound is exclusive: with 6 spawn points each wave has 2 to 4 bombs, and
            // points may repeat.
            int count = Random.Range(2, SpawnPos.Length - 1);
            for (int i = 0; i < count; i++)
            {
                Instantiate(m_boom, SpawnPos[Random.Range(0, SpawnPos.Length)].position, Quaternion.identity);
            }

            yield return new WaitForSeconds(m_SpawnBallRate);

            m_SpawnBallRate -= 0.3f;
            m_SpawnBallRate = Mathf.Clamp(m_SpawnBallRate, 2.5f, 8);
        }
    }
}
