/*
 * Strips a character down to inert objects. Awake caches every Behaviour, Collider, Rigidbody,
 * Joint and ConstantForce in the hierarchy. RemoveComponent disables the behaviours and colliders
 * and destroys the rest.
 */
using UnityEngine;

public class PlayerBlinkInfo : MonoBehaviour
{	//mono行为
    Behaviour[] m_allCom;
    //碰撞体
    Collider[] m_colliders;
    //刚体
    Rigidbody[] m_rigidbodys;

    Joint[] m_joints;

    ConstantForce[] m_constantForces;

    void Awake()
    {
		// The arrays are captured once, so components added after Awake are not touched. The
		// behaviour list includes this component, which is disabled as well.
		m_allCom = GetComponentsInChildren<Behaviour>();
		m_colliders = GetComponentsInChildren<Collider>();
		m_rigidbodys = GetComponentsInChildren<Rigidbody>();
		m_joints = GetComponentsInChildren<Joint>(); ;
		m_constantForces = GetComponentsInChildren<ConstantForce>();

    }
	
	//移除组件
	public void RemoveComponent(){
		
		for (int i = 0; i < m_allCom.Length; i++)
        {
            m_allCom[i].enabled = false;
        }

        for (int i = 0; i < m_colliders.Length; i++)
        {
            m_colliders[i].enabled = false;
        }

        // Joints and constant forces require a Rigidbody, so they are destroyed before the
        // rigidbodies.
        for (int i = 0; i < m_joints.Length; i++)
        {
            Destroy(m_joints[i]);
        }

        for (int i = 0; i < m_constantForces.Length; i++)
        {
            Destroy(m_constantForces[i]);
        }

        for (int i = 0; i < m_rigidbodys.Length; i++)
        {
            Destroy(m_rigidbodys[i]);
        }
	}
}
