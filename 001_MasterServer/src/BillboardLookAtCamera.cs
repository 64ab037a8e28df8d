/*
 * Keeps a sprite-like object on a character facing down the world -Z axis while tilting it along a
 * target, and flips it horizontally on movement events. Each client frame re-aims it, pins its
 * local x and z, and, in the modes it checks, subscribes once to the root's movement component.
 */
using UnityEngine;

public class BillboardLookAtCamera : MonoBehaviour
{

    public GameObject m_lookatGameObj;

    private C_Movement m_cmoveMent;

    private C_Movement_4v4 m_Movement_4v4;

    private Vector3 m_FixedPoint;

    private Rigidbody m_hip;

    public bool AtHipUP = true;

    private float localScale_lower;
    private float localScale_high;

    private float localposition_x;

    private Vector3 dir;

    private void Awake()
    {
        // Both bounds come from the starting x scale: with 0.5, lower is -0.5 and high is 0.5.
        localScale_lower = -transform.localScale.x;
        localScale_high = transform.localScale.x;

        localposition_x = transform.localPosition.x;
    }
    private void Update()
    {

        if (CommonConstants.isServer)
        {
            return;
        }
        m_hip = transform.root.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();

        // Aiming at a point 10 units along -Z makes the forward axis always point down world -Z.
        m_FixedPoint = transform.position + Vector3.back * 10f;

        if (m_lookatGameObj)
        {
            // With AtHipUP the up axis points away from the target object, otherwise toward it.
            if (AtHipUP)
            {
                dir = transform.position - m_lookatGameObj.transform.position;
            }
            else if (!AtHipUP)
            {
                dir = -(transform.position - m_lookatGameObj.transform.position);
            }
            dir.Normalize();
            transform.LookAt(m_FixedPoint, dir);
        }

        // Restores the x from Awake and zeroes z so the LookAt rotation cannot shift it sideways
        // or in depth.
        transform.localPosition = new Vector3(localposition_x, transform.localPosition.y, 0);

        if (xj_GameManager.getMe().GetMode() == GameMode.DaLuanDou ||
            xj_GameManager.getMe().GetMode() == GameMode.Home)
        {
            // The null check makes the handlers subscribe only once per component.
            if (m_cmoveMent == null)
            {
                m_cmoveMent = transform.root.GetComponentInChildren<C_Movement>();
                m_cmoveMent.m_BackEvent += SetFaceBack;
                m_cmoveMent.m_ForwardEvent += SetFaceForward;
            }
        }
        else if (xj_GameManager.getMe().GetMode() == GameMode.M4v4)
        {
            if (m_Movement_4v4 == null)
            {
                m_Movement_4v4 = transform.root.GetComponentInChildren<C_Movement_4v4>();
                m_Movement_4v4.m_BackEvent += SetFaceBack;
                m_Movement_4v4.m_ForwardEvent += SetFaceForward;
            }
        }
    }

    void SetFaceForward()
    {
        // Forward restores the starting x scale (0.5 stays 0.5) and back negates it (-0.5),
        // mirroring the object.
        transform.localScale = new Vector3(-localScale_lower, transform.localScale.y, transform.localScale.z);
    }
    void SetFaceBack()
    {
        transform.localScale = new Vector3(-localScale_high, transform.localScale.y, transform.localScale.z);
    }
}
