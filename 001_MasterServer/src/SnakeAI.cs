/*
 * Physics-driven snake enemy. Each frame after a 0.5-second start delay it wiggles its body
 * rigidbodies with phase-shifted cosine forces and sways. If its target player is alive, it pushes
 * toward that player and attacks when in range. On the server, SetTargetPlayer scans the room for
 * the nearest living player within 10 units and sends that id through pClientMsgSnakeTarget every
 * frame; NetworkForceNewTarget applies a chosen player. Once more than one second of chasing has
 * accumulated, SetTargetNull drops the target, and on the server it sends 255 as the target id.
 */
using UnityEngine;

public class SnakeAI : MonoBehaviour
{
    public Rigidbody m_mainRig;
    public Rigidbody[] m_rigs;
    public float m_movementSpeed;
    public Rigidbody m_target;
    public player m_targetPlayer;
    public float m_rangeMultiplier = 1;
    public float m_playerForceMultiplier = 1;
    public int m_damageSize = 1;
    /// <summary>
    /// Taken from isServer in Awake; it decides whether SetTargetNull sends a message.
    /// </summary>
    private bool m_HasControl;
    /// <summary>
    /// Per-snake phase offset (an integer 0 to 9) so that several snakes fall out of step.
    /// </summary>
    private float m_randomOffset;
    NetworkSyncObject m_NetworkSyncObject;
    /// <summary>
    /// Seconds since spawn; Update does nothing until this reaches 0.5.
    /// </summary>
    private float m_lifeCounter = 0;
    /// <summary>
    /// Chase time added up in MoveToTarget and reset only by SetTargetNull.
    /// </summary>
    private float m_snakeCounter = 0;
    /// <summary>
    /// Seconds of contact between damage ticks.
    /// </summary>
    private float m_reactionTime = 0.4f;
    private float m_reactionCounter;
    private float m_randomSpeed;

    void Awake()
    {
        // SetStats runs in Awake and scales the inspector value of m_movementSpeed by 0.9 to 1.1.
        SetStats();
        m_HasControl = CommonConstants.isServer;
    }
    void Start()
    {
        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
    }
    /// <summary>
    /// 转移蛇的新目标
    /// </summary>
    /// <param name="player"></param>
    public void NetworkForceNewTarget(player player)
    {
        // A null player clears m_target but leaves m_targetPlayer unchanged.
        if (player == null)
        {
            m_target = null;
        }
        else
        {
            var target = player.m_PlayerRigidBodyMgr.m_HipRigidBody;
            m_target = target;
            m_targetPlayer = player;
            Debug.Log("新的蛇的目标! ", target);
        }
    }
    void SetStats()
    {
        //随机偏移值
        m_randomOffset = Random.Range(0, 10);
        //随机速度
        m_movementSpeed *= Random.Range(0.9f, 1.1f);
        //随机随机速度
        m_randomSpeed = Random.Range(0.25f, 2f);
    }
    // Update is called once per frame
    void Update()
    {
        //计数器
        m_lifeCounter += Time.deltaTime;
        if (m_lifeCounter < 0.5f) return;
        //蛇计数器
        if (m_snakeCounter > 1) SetTargetNull();

        //身体摆动
        for (int i = 0; i < m_rigs.Length; i++)
        {
            // Segment i is phase-shifted by i radians, so the bodies ripple as a wave. Cos minus
            // 0.3 ranges from -1.3 to 0.7, so over a cycle the net push is downward.
            m_rigs[i].AddForce(Vector3.up * (Mathf.Cos((Time.time + m_randomOffset) * -15 * m_randomSpeed + i) - 0.3f) * Time.deltaTime * 3000, ForceMode.Acceleration);
        }
        //判断目标
        if (m_target != null)
        {
            // A dead target player gets no chase or attack, but the target is not cleared here.
            if (m_targetPlayer != null && m_targetPlayer.m_PlayerStateMgr.getCurStateType() != e_play_State_type.e_AiType_dead)
            {
                //目标移动
                MoveToTarget();
                //判断距离
                float scale = 1;
                m_reactionTime = 0.4f;
                // The attack range is m_rangeMultiplier units, because scale is 1.
                if (Vector3.Distance(m_mainRig.position, m_target.position) < scale * m_rangeMultiplier)
                {
                    //攻击目标
                    AttackPlayer();
                }
            }
        }
        // 使用本地数据来设置目标
        SetTargetPlayer();
    }
    /// <summary>
    /// 设置空目标
    /// </summary>
    public void SetTargetNull()
    {
        m_snakeCounter = 0;
        if (m_HasControl)
        {
            m_target = null;
            pClientMsgSnakeTarget.getMe().SendSnakeTargetToPserver(m_NetworkSyncObject.m_Index, 255);
        }
        else
        {
            m_target = null;
        }
    }
    /// <summary>
    /// 设置玩家目标
    /// </summary>
    public void SetTargetPlayer()
    {
        // The sideways sway and lift run on every machine, before the server check.
        m_mainRig.AddForce(Vector3.right * Mathf.Cos((Time.time + m_randomOffset) * -1 * m_randomSpeed) * Time.deltaTime * 4000, ForceMode.Acceleration);
        // (cos + 1) ranges from 0 to 2, so this lift is never negative.
        m_mainRig.AddForce(Vector3.up * Time.deltaTime * (Mathf.Cos(Time.time + 10 * 10 + m_randomOffset) + 1) * m_movementSpeed * 0.3f, ForceMode.Acceleration);
        if (CommonConstants.isServer == false)
        {
            return;
        }
        // Any distance above 10 is skipped, so the effective search radius is 10 even though the
        // start value is 100.
        float Shortestdist = 100;
        // If no player qualifies, the m_playid of this newly constructed player is sent.
        player Targetplayer = new player();
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
            player player = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            if (player == null)
            {
                continue;
            }
            if (player.m_PlayerStateMgr.getCurStateType() == e_play_State_type.e_AiType_dead)
            {
                continue;
            }
            var target = player.m_PlayerRigidBodyMgr.m_HipRigidBody.transform;
            float dist = Vector3.Distance(m_mainRig.position, target.position);

            if (dist >= Shortestdist)
            {
                continue;
            }
            else if (dist > 10)
            {
                continue;
            }
            Shortestdist = dist;
            Targetplayer = player;
        }
        pClientMsgSnakeTarget.getMe().SendSnakeTargetToPserver(m_NetworkSyncObject.m_Index, Targetplayer.m_playid);
    }
    /// <summary>
    /// 移动到目标
    /// </summary>
    public void MoveToTarget()
    {
        // Chase time grows only while chasing; above 1 s, Update calls SetTargetNull.
        m_snakeCounter += Time.deltaTime;
        if (m_target.position.x < m_mainRig.position.x)
        {
            // A constant push on each axis toward the target, with none when equal. Vertically the
            // snake is only pushed up, at half strength, never down.
            m_mainRig.AddForce(Vector3.right * Time.deltaTime * -m_movementSpeed, ForceMode.Acceleration);
        }
        if (m_target.position.x > m_mainRig.position.x)
        {
            m_mainRig.AddForce(Vector3.right * Time.deltaTime * m_movementSpeed, ForceMode.Acceleration);
        }
        if (m_target.position.z < m_mainRig.position.z)
        {
            m_mainRig.AddForce(Vector3.forward * Time.deltaTime * -m_movementSpeed, ForceMode.Acceleration);
        }
        if (m_target.position.z > m_mainRig.position.z)
        {
            m_mainRig.AddForce(Vector3.forward * Time.deltaTime * m_movementSpeed, ForceMode.Acceleration);
        }
        if (m_target.position.y > m_mainRig.position.y)
        {
            m_mainRig.AddForce(Vector3.up * Time.deltaTime * m_movementSpeed * 0.5f, ForceMode.Acceleration);
        }
    }
    /// <summary>
    /// 攻击玩家
    /// </summary>
    public void AttackPlayer()
    {
        // Points from the target to the snake, so the first force pulls the player toward the
        // snake, and the second presses the player down.
        Vector3 disVec = m_mainRig.position - m_target.position;

        //目标受力
        m_target.AddForce(disVec.normalized * m_playerForceMultiplier * Time.deltaTime * 60000 * 0.5f, ForceMode.Acceleration);
        m_target.AddForce(Vector3.down * Time.deltaTime * 60000 * m_playerForceMultiplier * 0.5f, ForceMode.Acceleration);
        m_reactionCounter += Time.deltaTime;
        // Example: at 60 fps the counter passes 0.4 on the 25th frame of contact, about 2.4 damage
        // ticks per second. The counter is not reset when contact breaks.
        if (m_reactionCounter > m_reactionTime && m_targetPlayer.canControl())
        {
            m_targetPlayer.m_healthHandle.PlayerSendTakeDamage(m_damageSize, transform.gameObject, Vector3.zero, -1, 0, true);
            m_reactionCounter = 0;
        }
    }
}
