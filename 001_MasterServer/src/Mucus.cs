/*
 * Fires a sticky projectile that is pushed once along its direction. Its first collision adds a
 * FixedJoint and sets isadherency. On clients only, it draws a line from itself to whatever body
 * its SpringJoint connects to.
 */
using UnityEngine;

public class Mucus : BulletBase
{
    [HideInInspector] public SpringJoint m_joint;
    [HideInInspector] public LineRenderer m_lineRenderer;
    [HideInInspector] public FixedJoint m_fixedJoint;
    [HideInInspector] public bool isadherency = false;//粘连标志

    public override void Start()
    {
        base.Start();
        Fly();
        m_joint = GetComponent<SpringJoint>();
        m_lineRenderer = GetComponent<LineRenderer>();
        // Detaches the first child into the scene root, so that child no longer follows the
        // projectile.
        transform.GetChild(0).SetParent(null);
    }

    void Update()
    {

        // The line is drawn only off the server, and is hidden by setting zero points when the
        // joint has no connected body.
        if (CommonConstants.isServer == true)
        {
            return;
        }


        if (m_joint.connectedBody)
        {
            m_lineRenderer.positionCount = 2;
            m_lineRenderer.SetPosition(0, transform.position);
            m_lineRenderer.SetPosition(1, m_joint.connectedBody.transform.position);
        }
        else
        {
            m_lineRenderer.positionCount = 0;
        }
    }

    //直线子弹飞行
    public override void Fly()
    {
        m_rigid.AddForce(m_direction * m_Speed);
    }

    public override void OnCollisionEnter(Collision collision)
    {

        // The joint is added once, however many collisions follow.
        if (!m_fixedJoint)
        {
            m_fixedJoint = this.gameObject.AddComponent<FixedJoint>();
        }
        isadherency = true;
    }

}
