/*
 * A bomb that grows for m_scaleTime seconds, then pushes nearby rigidbodies away, plays its effect
 * and destroys itself 0.1 s later. Update drives this sequence with m_shakeTimer.
 * PlayExplosionEffect sets m_boomflag, which stops the blast from repeating during that delay. A
 * hard enough rigidbody collision only reports a bomb state for this object's network index, and
 * only on the server.
 */
using UnityEngine;

public class ExplosionCase : MonoBehaviour
{
    public float m_ExplosionRadius; /// 爆炸半径
    public float m_ExplosionForce;  /// 爆炸产生的力
    public float m_relativeVelocity;/// 与球消失冲击力大小
    public GameObject m_boom;   /// 爆炸特效
    public NetworkSyncObject m_NetworkSyncObject;

    private float m_shakeTimer;
    private Rigidbody m_Case;
    private bool m_boomflag;

    /// 新特效
    public float m_scaleTime = 3; ///变大的时间

    bool flag = true;

    private void Start()
    {
        m_Case = GetComponent<Rigidbody>();
        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
    }

    private void Update()
    {
        // flag starts true, so growth begins at once. Each frame adds 0.007 to x and y, so about
        // 180 frames at 60 fps over 3 s add roughly 1.26.
        if (flag == true && m_shakeTimer <= m_scaleTime)
        {
            m_shakeTimer += Time.deltaTime;
            ChangeScale();
        }
        else if (m_shakeTimer > m_scaleTime && !m_boomflag)
        {
            AddExplosionForce();
            PlayExplosionEffect();
            Destroy(gameObject,0.1f);
        }
    }

    public void StartBoom()
    {
        flag = true;
    }

    /// <summary>
    /// 碰撞事件
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.rigidbody)
        {
            if (collision.relativeVelocity.magnitude >= m_relativeVelocity)
            {

				if (CommonConstants.isServer) {
					pClientMsgOBjState.getMe ().SendObjectState (eOBjState.eOBjState_bome, m_NetworkSyncObject.m_Index);
				}
            }
        }
    }

    /// <summary>
    /// 改变炸弹缩放
    /// </summary>
    void ChangeScale()
    {
        Vector3 sacleVec = new Vector3(0.007f,0.007f,0);

        transform.localScale += sacleVec;
    }

    /// <summary>
    /// 添加爆炸力
    /// </summary>
    private void AddExplosionForce()
    {
        Vector3 pos = transform.position;
        Collider[] col = Physics.OverlapSphere(pos, m_ExplosionRadius);
        foreach (var item in col)
        {
            Rigidbody rig = item.GetComponent<Rigidbody>();
            if (rig != null)
            {
                Vector3 offset = item.transform.position - transform.position;
                if (offset.magnitude > 0)
                {
                    // Acceleration mode ignores mass, and the force grows as distance shrinks. A
                    // radius of 10 at distance 2 gives five times m_ExplosionForce ×
                    // fixedDeltaTime. Bodies at distance zero are skipped.
                    rig.AddForce(offset.normalized * m_ExplosionForce * Time.fixedDeltaTime * (m_ExplosionRadius / offset.magnitude), ForceMode.Acceleration);
                }

            }
        }
    }
    /// <summary>
    /// 爆炸特效
    /// </summary>
    private void PlayExplosionEffect()
    {
        if (m_boomflag)
        {
            return;
        }

        m_boomflag = true;
        xingnengMgr.getMe().CreateTexiaoBaozha(transform.position);
    }



}
