/*
 * Keeps one scene object matched between server and clients. On the server, Update adds up frame
 * time and every m_SendRate seconds takes a snapshot of x, y and rotation, sending it to the group
 * only when it differs from the last one sent. On clients that are logged in and not at game over,
 * Update eases the transform toward m_EndPos and m_EndRot, which AddOBjPosition sets from each
 * received package. InitNetworkIndex must run before Init, because Init registers the object under
 * m_Index and OnDestroy removes it by the same index.
 */
using UnityEngine;

public class NetworkSyncObject : MonoBehaviour
{
  
    bool isjingzhi = false;
    public struct NetworkPositionPackage
    {
        public Vector3 Position;
        public Quaternion rot;
    }
    bool SyncTransform3D = true;
    bool SyncRotation3D = true;
    public bool isSync = true;
    public bool isSyncRotation = true;
    public bool isKinematic = true;
    private NetworkPositionPackage m_buffpos;
    public float totationspeed = 10;
    [HideInInspector]
    public int m_Index = -1;
    internal float m_CurrentSendTickCount = 0f;
    internal float m_CurrentReceiveTickCount = 0f;
    internal float m_TimeOfLastPackage = 0f;
    internal float m_PositionSpeed;
    internal float m_SendRate = 0.05f;
    internal float m_TimeBetweenPackages = 0.05f;
    internal NetWorkplayerManager m_NetworkManager;
    internal Transform m_ObjectToSync;
    internal Rigidbody[] m_AllRigidBodies;
    /// <summary>
    /// Last package actually sent; each new snapshot is compared with it so that unchanged state is
    /// not sent again.
    /// </summary>
    private NetworkPositionPackage m_NetworkPositionPackage = new NetworkPositionPackage();
    internal Vector3 m_DistanceToTravel;

    internal Vector3 m_EndPos;
    internal Quaternion m_EndRot;

    internal float m_AngleToTravel;
    internal float m_RotationSpeed;
    internal Vector3 m_TargetAngle;

    // unity functions

    void Awake()
    {
        m_NetworkManager = NetWorkplayerManager.Instance;
        m_ObjectToSync = this.transform;
        m_TimeOfLastPackage = Time.time;

        m_TargetAngle = m_ObjectToSync.up;
      
        serverpos = this.transform.position;
        servereurangle = this.transform.eulerAngles;
        // Starting the targets at the current pose keeps a client from easing toward the origin
        // before the first package arrives.
        m_EndPos = this.transform.position;
        m_EndRot = this.transform.rotation;
    }
    void Start()
    {
        // When rotation is not synced, a Rigidbody on this object is made non-kinematic so local
        // physics drives it, and the targets are reset to its current pose.
        if(!isSyncRotation)
        {
          Rigidbody r = GetComponent<Rigidbody>();
            if (r)
            {
                r.isKinematic = false;
                m_EndPos = this.transform.position;
                m_EndRot = this.transform.rotation;
            }

        }
    }

    void Update()
    {
        if (!isSync)
            return;
        if (CommonConstants.isServer)
        {
            TickSendSyncPos();
        }
        else
        {
            if (!clientMsgLogin.getMe().m_islogin_pclient)
                return;
            if (pClientMsgGameOver.getMe().IsGameOver())
                return;
            LerpPosition();
        }
    }

    public void InitNetworkIndex(long syncIndex)
    {
        m_Index = (int)syncIndex;
        return;
    }

    public void Init()
    {
        // Registration uses m_Index, so without a prior InitNetworkIndex call the object is
        // registered under -1.
        m_NetworkManager.AddSyncableObject(m_Index, this);
        InitRigidBodies();

        // not server disable every rigidbody
        if (!CommonConstants.isServer)
            DisableAllRigidBodies();
    }




    // rigidbodies need to have some kind of index --> to easily apply remotely
    void InitRigidBodies()
    {
        m_AllRigidBodies = this.GetComponentsInChildren<Rigidbody>();
        int amountOfBodies = m_AllRigidBodies.Length;

        for (byte i = 0; i < amountOfBodies; i++)
        {
            Rigidbody body = m_AllRigidBodies[i];
            body.gameObject.AddComponent<RigidBodyIndexHolder>().InitIndex(i);
        }
    }

    void DisableAllRigidBodies()
    {
        // Only the Rigidbody on this object itself is frozen, and only when isSync and isKinematic
        // are both on; child bodies keep their settings.
        if (!isSync)
            return;
        if (!isKinematic)
            return;
        Rigidbody r = GetComponent<Rigidbody>();
        if (!r)
            return;
        r.isKinematic = true;
        r.useGravity = false;
    }

    void TickCurrentSendTime()
    {
        m_CurrentSendTickCount += Time.deltaTime;
    }

    void ResetCurrentSendTickTime()
    {
        m_CurrentSendTickCount = 0f;
    }

    NetworkPositionPackage CreateNetworkPositionPackage()
    {
        //这里把所有z 设置为0 理论可能会出问题。
        m_buffpos.Position = new Vector3(m_ObjectToSync.position.x, m_ObjectToSync.position.y, 0);
        m_buffpos.rot = m_ObjectToSync.rotation;

        return m_buffpos;
    }

    void TickSendSyncPos()
    {
        TickCurrentSendTime();
        // The counter resets to zero rather than subtracting m_SendRate, so leftover time is
        // dropped: with 0.05 and 0.03 s frames, a send happens every second frame, about every
        // 0.06 s.
        if (m_CurrentSendTickCount >= m_SendRate)
        {
            SendNewObjectStatePackage();
            ResetCurrentSendTickTime();
        }
    }

    public void SendNewObjectStatePackage(bool qiangzhifa = false)
    {
        m_buffpos = CreateNetworkPositionPackage();

        // Any change in position or rotation triggers a send, and qiangzhifa true sends even with
        // no change.
        float positiondist = (Vector3.Distance(m_NetworkPositionPackage.Position, m_buffpos.Position));
        float angel = (Quaternion.Angle(m_NetworkPositionPackage.rot, m_buffpos.rot));
        if (positiondist != 0 || angel != 0 || qiangzhifa == true)
        {
            m_NetworkPositionPackage = m_buffpos;
            pClientMsgOBjSync.getMe().SendObjectUpdateToGrounp(m_Index, m_NetworkPositionPackage.Position, m_NetworkPositionPackage.rot);
        }
    }

    void TickCurrentReceiveTime()
    {
        m_CurrentReceiveTickCount += Time.deltaTime;
    }

    void ResetCurrentReceiveTickTime()
    {
        m_CurrentReceiveTickCount = 0f;
    }
    public void LerpPosition()
    {
        // Each frame covers a share of the remaining gap, Time.deltaTime times 2 for position
        // (0.04 at 0.02) and times totationspeed for rotation (0.2 at 10), so motion slows near
        // the target.
        transform.position = Vector3.Lerp(transform.position, this.m_EndPos, Time.deltaTime * 2f);
        if (isSyncRotation)
            transform.rotation = Quaternion.Lerp(transform.rotation, this.m_EndRot, Time.deltaTime * totationspeed);
    }
    public void AddOBjPosition(NetworkPositionPackage oBjPosition)
    {
        // A disabled component ignores packages and keeps its last accepted targets.
        if (!this.enabled)
            return;

        this.m_EndPos = oBjPosition.Position;
        this.m_EndRot = oBjPosition.rot;

        // The target is pushed past the received position by a tenth of distance over
        // m_TimeBetweenPackages: for a 1 unit gap, speed is 20 and the target lands 2 units
        // beyond, 3 from here; a zero gap adds nothing.
        m_DistanceToTravel = oBjPosition.Position - m_ObjectToSync.position;
        m_PositionSpeed = m_DistanceToTravel.magnitude / m_TimeBetweenPackages;
        m_EndPos += m_DistanceToTravel.normalized * m_PositionSpeed * 0.1f;
    }


    void OnDestroy()
    {
        NetWorkplayerManager.getMe().RemoveNetSyncableObject(m_Index);
    }

    Vector3 serverpos;
    Vector3 servereurangle;

    bool m_CanSync;
}
