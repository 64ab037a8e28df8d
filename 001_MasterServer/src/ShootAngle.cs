/*
 * On clients, each physics step records the object's forward, rotation and position, and the angle
 * between its forward and world +X.
 */
using UnityEngine;

public class ShootAngle : MonoBehaviour {


    public Vector3 m_forword;
    public float m_angle;
    public Quaternion m_rotation;

    public Vector3 m_position;

    void FixedUpdate () {

        if (CommonConstants.isServer) return;
		
        m_forword = transform.forward;

        m_rotation = transform.rotation;

        m_position = transform.position;

		 m_angle = Vector3.Angle(Vector3.right, transform.forward);
            
	}

}
