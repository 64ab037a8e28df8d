/*
 * A ball moved each frame along its forward axis at m_FallingSpeed. On a collision it pushes
 * rigidbodies within m_ExplosionRadius away and is destroyed 0.2 s later.
 */
using UnityEngine;

public class FallingBall : MonoBehaviour
{

    public float m_FallingSpeed;    /// 掉落的速度
    public float m_ExplosionRadius; /// 爆炸半径
    public float m_ExplosionForce;  /// 爆炸产生的力

    private Rigidbody m_rig;    /// 球刚体

    private void Start()
    {
        m_rig = GetComponent<Rigidbody>();
    }

	private void Update()
	{
        // Each frame advances speed × deltaTime along forward. For example, 5 units/s at 60 fps is
        // about 0.083 units per frame.
        m_rig.MovePosition(m_rig.position + transform.forward * m_FallingSpeed * Time.deltaTime);
    }
	
	private void OnCollisionEnter(Collision collision)
	{
        AddExplosionForce();
        // Every new collision in the 0.2 s before destruction applies the push again.
        Destroy(gameObject, 0.2f);
    }

    /// <summary>
    /// 添加爆炸力
    /// </summary>
    private void AddExplosionForce()
    {
        
        Vector3 pos = transform.position;
        Collider[] col =  Physics.OverlapSphere(pos, m_ExplosionRadius);
        foreach (var item in col)
        {
            Rigidbody rig = item.GetComponent<Rigidbody>();
            if (rig != null)
            {
                Vector3 offset = item.transform.position - transform.position;
                if (offset.magnitude > 0)
                {
                    rig.AddForce(offset.normalized * m_ExplosionForce * Time.fixedDeltaTime * (m_ExplosionRadius / offset.magnitude), ForceMode.Acceleration);
                }
            }
        }
    }
}
