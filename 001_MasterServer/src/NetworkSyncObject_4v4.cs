/*
 * Keeps one object in step between server and clients: the server samples position and rotation
 * every m_SendRate seconds and sends them only when they changed, while clients ease toward
 * m_EndPos and m_EndRot each frame. InitNetworkIndex sets the shared id, Init then registers it
 * with NetObjMgr_4v4 and freezes client physics, and OnDestroy unregisters it.
 */
using UnityEngine;
public class NetworkSyncObject_4v4 : MonoBehaviour
{
    public bool isSync = true;//是否需要同步
    public bool isSyncRotation = true;//是否需要同步旋转
    public bool isKinematic = true;//客户端是否启用刚体开关

    [HideInInspector]
    public int m_Index = -1;//这个id用来识别两台设备同步的是否是同一个物体

    internal float m_SendRate = 0.1f;//位置同步的频率 这里是服务器向客户端发数据的频率
    internal float m_TimeBetweenPackages = 0.1f;//客户端位置接受同步消息的频率   

    internal float m_CurrentSendTickCount = 0;
    internal float m_CurrentReceiveTickCount = 0;

    internal Vector3 m_EndPos;
    internal Quaternion m_EndRot;

    NetworkPositionPackage m_NetworkPositionPackage = new NetworkPositionPackage();

    NetworkPositionPackage m_buffpos;

    private void Start()
    {
        m_EndPos = transform.position;
        m_EndRot = transform.rotation;

        // Rigidbodies are switched to non-kinematic only on objects that do not sync rotation.
        if (isSyncRotation)
            return;

        Rigidbody m_rig = transform.GetComponent<Rigidbody>();

        if (m_rig == null)
            return;
        
        m_rig.isKinematic = false;
    }


    // Update is called once per frame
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
            LerpPosition();
        }
    }

    /// <summary>
    /// 传入传过来的特征码
    /// 这个会有两个判断 
    /// 服务器new的话不需要传 因为第一步new的时候服务器已经有了
    /// </summary>
    /// <param name="syncIndex"></param>
    public void InitNetworkIndex(long syncIndex)
    {
        m_Index = (int)syncIndex;
    }
    /// <summary>
    /// 初始化数据，客户端的同步物体个数列表要与服务器的相同 不然就对不上了
    /// 这个是要放在传入特征码之后
    /// </summary>
    public void Init()
    {
        Singleton<NetObjMgr_4v4>.getMe().AddSyncableObject(m_Index, this);

        if (!CommonConstants.isServer)
        {
            DisableAllRigidBodies();
        }
    }
    /// <summary>
    /// 客户端禁用刚体 其实我们服务器开源游戏里暂时除了玩家物体的其他物体都不要同步 除了同步玩家物体其他的需要自行量身定做
    /// </summary>
    private void DisableAllRigidBodies()
    {
        if (!isSync)
            return;
        // Here isKinematic is a setting: when false, the client keeps its own physics running.
        if (!isKinematic)
            return;
        Rigidbody rigidbody = GetComponent<Rigidbody>();
        if (!rigidbody)
            return;
        rigidbody.isKinematic = true;
        rigidbody.useGravity = false;
    }

    /// <summary>
    /// 服务器发消息
    /// </summary>
    private void TickSendSyncPos()
    {
        TickCurrentSendTime();
        // The counter resets to zero rather than subtracting m_SendRate, so leftover time is
        // dropped: at 30 fps three frames total 0.0999, so sends happen every fourth frame, about
        // 0.133 s apart.
        if (m_CurrentSendTickCount >= m_SendRate)
        {
            SendNewObjectStatePackage();
            ResetCurrentSendTickTime();
        }
    }
    /// <summary>
    /// 同步物体的时间进度
    /// </summary>
    private void TickCurrentSendTime()
    {
        m_CurrentSendTickCount += Time.deltaTime;
    }

    //现在做的比较简陋 现在同步的是物体的位置和旋转 根据游戏类型需要更改，算一下精度损失
    public void SendNewObjectStatePackage(bool qiangzhifa = false)
    {

        m_buffpos = CreateNetworkPositionPackage();

        // Compared with the last package actually sent, so an object at rest sends nothing unless
        // qiangzhifa is true.
        float distant = Vector3.Distance(m_NetworkPositionPackage.Position, m_buffpos.Position);
        float rotation = Quaternion.Angle(m_NetworkPositionPackage.rot, m_buffpos.rot);

        if (distant != 0 || rotation != 0 || qiangzhifa == true)
        {
            m_NetworkPositionPackage = m_buffpos;
            Mode4v4.M4v4ServerMsgOBjSync.getMe().SendObjectUpdate(m_Index, m_NetworkPositionPackage.Position, m_NetworkPositionPackage.rot);
        }
    }

    private NetworkPositionPackage CreateNetworkPositionPackage()
    {
        NetworkPositionPackage netWorkPackage;
        // Z is forced to 0, so only X and Y are synced.
        netWorkPackage.Position = new Vector3(transform.position.x, transform.position.y, 0);
        netWorkPackage.rot = transform.rotation;
        return netWorkPackage;
    }
    private void ResetCurrentSendTickTime()
    {
        m_CurrentSendTickCount = 0.0f;
    }

    /// <summary>
    /// 做插值移动
    /// </summary>
    public void LerpPosition()
    {
        // The factor deltaTime*2 moves a fixed fraction of the remaining gap each frame, about 3%
        // at 60 fps, so the object approaches the target smoothly without quite reaching it.
        transform.position = Vector3.Lerp(transform.position, m_EndPos, Time.deltaTime * 2f);
        if (!isSyncRotation)
        {
            return;
        }
        transform.rotation = Quaternion.Lerp(transform.rotation, m_EndRot, Time.deltaTime * 2f);

    }

    private void OnDestroy()
    {
        // Removes by m_Index, the same key Init registered under.
        Singleton<NetObjMgr_4v4>.getMe().RemoveNetSyncableObject(this.m_Index);


    }
    public struct NetworkPositionPackage
    {
        public Vector3 Position;
        public Quaternion rot;
    }
}
