/*
 * Each frame, orbits this object around the followed transform by angle degrees about world up,
 * then places it dis away horizontally at that transform's height.
 */
using UnityEngine;

public class SwordpointRote : MonoBehaviour
{
    public Transform m_hiptrans;
   public float dis;
    public float angle;

    void Update()
    {
        if (m_hiptrans == null)
        {
            return;
        }


        transform.RotateAround(m_hiptrans.position, Vector3.up, angle);


        transform.position = m_hiptrans.position + (new Vector3(transform.position.x , m_hiptrans.position.y , transform.position.z) - m_hiptrans.position).normalized*dis;
    }

    public void SetfollowTrans(Transform trans){
        m_hiptrans = trans;
    }
}
