/*
 * Each frame, moves this object to the position of the Neck component found under its root.
 */
using UnityEngine;

public class AimBase : MonoBehaviour
{
	private Transform m_Neck ;
	void Start(){
		m_Neck = transform.root.GetComponentInChildren<Neck>().transform;
	}
	void Update(){
		transform.position = m_Neck.position;
	}
}
