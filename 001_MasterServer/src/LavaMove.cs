/*
 * Slides the lava left in local space at m_MoveSpeed, snapping back to m_MoveTrans once it is past
 * m_endTrans. Player body parts entering its trigger are sent 10000 damage.
 */
using UnityEngine;

public class LavaMove : MonoBehaviour
{
    public Transform m_MoveTrans;
    public Transform m_endTrans;
    public BoxCollider m_LavaCollider;
    public float m_MoveSpeed;
    private float m_SizeX;
    void Start()
    {
        m_SizeX = m_LavaCollider.size.x;
    }

    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * m_MoveSpeed);
        // Compares world x, so the reset only triggers while local left points toward decreasing
        // world x.
        if (transform.position.x <= m_endTrans.position.x)
        {
            transform.position = m_MoveTrans.position;
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Rigidbodys"))
        {
            player p = other.transform.root.GetComponent<player>();
            int rigindex = other.transform.GetComponent<RigidBodyIndexHolder>().Index;  ///刚体序列
            p.m_healthHandle.PlayerSendTakeDamage(10000, gameObject, Vector3.up, rigindex, 10, true);
        }
    }
}
