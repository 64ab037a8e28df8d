/*
 * Network sync for the flying sword. When the local owner controls it, the sword's position and
 * rotation are sent through pClientMsgFlySwordSync about every 0.02 s. Otherwise it eases toward
 * the latest pose received through AddOBjPosition.
 */
using UnityEngine;

public class FlySwordSync : MonoBehaviour {
    private FlySwordGhost m_flySwordGhost;
    private float m_CurrentSendTickCount;
    private Vector3 m_EndPos;
    private Quaternion m_EndRot;
    private float totationspeed = 50;

    private float m_SendRate = 0.02f;
    private Vector3 m_DistanceToTravel;
    private float m_PositionSpeed;

    void Start () {
        m_flySwordGhost = GetComponent<FlySwordGhost>();
        m_EndPos = transform.position;
        m_EndRot = transform.rotation;
    }

    void Update()
    {
        if (m_flySwordGhost.CanController())
        {
            TickSendSyncPos();
        }
        else
        {
            LerpPosition();
        }
    }


    private void TickSendSyncPos()
    {
        TickCurrentSendTime();
        // The counter resets to 0, dropping any time past m_SendRate; at 60 fps (about 0.0167 s
        // per frame) a send happens every second frame.
        if (m_CurrentSendTickCount >= m_SendRate)
        {
            SendNewObjectStatePackage();
            ResetCurrentSendTickTime();
        }
    }

    private void TickCurrentSendTime()
    {
        m_CurrentSendTickCount += Time.deltaTime;
    }
   
    public void SendNewObjectStatePackage(bool qiangzhifa = false)
    {
        //发包
        pClientMsgFlySwordSync.getMe().SendObjectUpdateToGrounp(transform.position, transform.rotation);
    }

    private void ResetCurrentSendTickTime()
    {
        m_CurrentSendTickCount = 0f;
    }

    public void AddOBjPosition(NetworkSyncObject.NetworkPositionPackage oBjPosition)
    {
        if (!this.enabled) return;

        m_EndPos = oBjPosition.Position;
        m_EndRot = oBjPosition.rot;

        // The target is pushed past the received position by a tenth of distance/m_SendRate, which
        // is 5 times the gap. For example, a 0.2 gap gives speed 10 and an extra 1 unit.
        m_DistanceToTravel = oBjPosition.Position - transform.position;
        m_PositionSpeed = m_DistanceToTravel.magnitude / m_SendRate;
        m_EndPos += m_DistanceToTravel.normalized * m_PositionSpeed * 0.1f;
    }

    public void LerpPosition()
    {
        // Position closes 2*deltaTime of the remaining gap each frame. Rotation uses 50*deltaTime,
        // which Lerp clamps to 1, so at frame times of 0.02 s or more the rotation snaps.
        transform.position = Vector3.Lerp(transform.position, m_EndPos, Time.deltaTime * 2f);
        transform.rotation = Quaternion.Lerp(transform.rotation, m_EndRot, Time.deltaTime * totationspeed);
    }
}
