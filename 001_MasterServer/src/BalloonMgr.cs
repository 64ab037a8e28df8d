/*
 * On the server only, spawns 20 waves of balloons at random spawn points by sending a create
 * request per balloon to the network layer, with a 0.3 s gap between balloons and a pause between
 * waves that shrinks over time.
 */
using System.Collections;
using UnityEngine;

public class BalloonMgr : Singleton<BalloonMgr>
{
    public float m_startSpawnBall;
    public float m_SpawnBallRate;
    public Transform[] m_SpawnPos;
    public Sprite[] m_BalloonImage;

    // Use this for initialization
    void Start()
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        StartCoroutine(SpawnFireBall());
    }

    IEnumerator SpawnFireBall()
    {
        yield return new WaitForSeconds(m_startSpawnBall);
        for (int j = 0; j < 20; j++)
        {
            // The integer upper bound is exclusive, so with 10 spawn points each wave has 3 or 4
            // balloons; the same point may be picked more than once.
            int count = Random.Range(3, m_SpawnPos.Length - 5);
            for (int i = 0; i < count; i++)
            {
                Vector3 pos = m_SpawnPos[Random.Range(0, m_SpawnPos.Length)].position;
                Quaternion quaternion = Quaternion.Euler(0, 90, 0);
                int SpriteIndex = Random.Range(0, m_BalloonImage.Length);
                clientMsgCreateOBj.getMe().SendCreateBalloonToPserver(pos, quaternion, SpriteIndex);

                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(m_SpawnBallRate);

            // Each wave shortens the next pause by 0.3 s, clamped to 2.5–8 s: a rate of 3.0
            // becomes 2.7, then 2.5, and stays there.
            m_SpawnBallRate -= 0.3f;
            m_SpawnBallRate = Mathf.Clamp(m_SpawnBallRate, 2.5f, 8);
        }
    }
}
