/*
 * Each frame turns the object so its forward axis points down world -Z and its up axis points away
 * from m_lookatGameObj.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    public GameObject m_lookatGameObj;

    private C_Movement m_cmoveMent;

    private Vector3 m_FixedPoint;

    private Rigidbody m_hip;


    private float localScale_lower;
    private float localScale_high;

    private float localposition_x;

    private void Awake()
    {
        localScale_lower = -transform.localScale.x;
        localScale_high = transform.localScale.x;

        localposition_x = transform.localPosition.x;
    }
    private void Update()
    {
        m_hip = transform.root.GetComponentInChildren<Hip>().GetComponent<Rigidbody>();

        m_FixedPoint = transform.position + Vector3.back * 10f;

        Vector3 dir = transform.position - m_lookatGameObj.transform.position;
        dir.Normalize();
        // Normalizing gives LookAt a unit up hint; the target must be assigned or this line
        // throws.
        transform.LookAt(m_FixedPoint, dir);

        // Pins local x to its Awake value and z to 0 after rotating.
        transform.localPosition = new Vector3(localposition_x, transform.localPosition.y, 0);
    }
}
