/*
 * Moves a snowball from held to thrown. It grows from 0.5 toward scale 2. After m_ThrowTime
 * seconds it sets flag, which stops BossSnowMan from carrying it, and it clears the shared
 * BossSnowMan.m_SnowBall once. From then on, the server moves it along a parabola from
 * m_StartSpeedX/Y with gravity m_ReduceFactorY. A hit on a player body, or on the ground on the
 * server, damages the player, destroys the ball and reports the destruction. OnDestroy spawns
 * DestroyEffect.
 */
using UnityEngine;

public class SnowAI : MonoBehaviour 
{
    public BossSnowMan m_SnowMan;
    public float m_ScaleSpeed;
    public int m_DamageSize = 30;
    public GameObject DestroyEffect;

    private float m_ThrowTime = 1;
    private float m_ReduceFactorY = -9;

    private float m_ThrowTimer;
    private Vector3 m_TargetScale;
    private float m_StartSpeedX;
    private float m_StartSpeedY;
    /// <summary>
    /// Set once m_ThrowTimer reaches m_ThrowTime. BossSnowMan reads it to stop carrying the ball.
    /// </summary>
    public bool flag;
    /// <summary>
    /// Ensures the shared slot is cleared only once.
    /// </summary>
    private bool m_Clear = true;
    private bool m_IsServer;

    private NetworkSyncObject m_NetworkSyncObject;

	// Use this for initialization
	void Start () 
    {
        this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        m_TargetScale = new Vector3(2, 2, 2); 
        // The integer Random.Range excludes its upper bound, so the vertical start speed is a
        // whole number from -1 to 5.
        m_StartSpeedY = Random.Range(-1, 6);
        m_IsServer = CommonConstants.isServer;
        m_NetworkSyncObject = this.GetComponent<NetworkSyncObject>();
    }

    public void SetLeftSpeed_x()
    {
        m_StartSpeedX = Random.Range(-5, -7);
    }

    public void SetRightSpeed_x()
    {
        // Gives 5 or 6, since the upper bound is excluded.
        m_StartSpeedX = Random.Range(5, 7);
    }
	
	// Update is called once per frame
	void Update () 
    {
        m_ThrowTimer += Time.deltaTime;
        // Eases toward m_TargetScale on every peer, independent of the throw.
        this.transform.localScale = Vector3.Lerp(this.transform.localScale, m_TargetScale, m_ScaleSpeed * Time.deltaTime);
        //实际的移动由服务器主导，所以不需要进行判断
        if (m_ThrowTimer >= m_ThrowTime)
        {
            flag = true;
        }

        if (flag)
        {
            if (m_Clear)
            {
                // Frees the slot, so BossSnowMan stops positioning and steering this ball.
                BossSnowMan.m_SnowBall = null;
                m_Clear = false;
            }
            if(!m_IsServer)
            {
                return;
            }
            // Gravity at -9 per second. For example, a start of 5 becomes 5 - 4.5 = 0.5 after 0.5
            // s, after which the ball falls.
            m_StartSpeedY += m_ReduceFactorY * Time.deltaTime;//m_StartSpeedY发生变化时就让它执行下落的动作
            transform.Translate(new Vector3(m_StartSpeedX, m_StartSpeedY, 0) * Time.deltaTime, Space.World);//开始的抛物线速度
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // A hit on a Rigidbodys-tagged collider counts on any peer, while a ground hit counts only
        // on the server.
        if (collision.collider.CompareTag("Rigidbodys") || (collision.collider.CompareTag("Ground") && m_IsServer))
        {
            player player = collision.transform.root.GetComponent<player>();
            if (player)
            {
                // The body part index comes from the RigidBodyIndexHolder on the collider's own
                // transform, not the root.
                int indexer = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
                player.m_healthHandle.PlayerSendTakeDamage(m_DamageSize, this.gameObject, Vector3.zero, indexer, 0, true);
            }
            

            Destroy(this.gameObject);
            // Reports this ball's network index to the server after the local destroy.
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(m_NetworkSyncObject.m_Index,0.25f);
        }
    }

    void OnDestroy()
    {
        if (DestroyEffect)
        {
            Instantiate(DestroyEffect, transform.position, Quaternion.identity);
        }
    }
}
