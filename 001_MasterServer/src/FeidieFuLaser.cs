/*
 * Trigger-based projectile pushed once at Start. It damages each player part, boss or health
 * object it enters and is not destroyed here, so it can pass through several targets.
 */
using UnityEngine;

public class FeidieFuLaser : MonoBehaviour {

	public float m_Speed;
	public int m_BulletAtk;
	private Rigidbody m_rigid;
	// Use this for initialization
	public void Start () {

		m_rigid = GetComponent<Rigidbody>();
		Fly ();
	}

	void Fly () {
		 m_rigid.AddForce(transform.forward * m_Speed,ForceMode.Acceleration);
	}

	public void OnTriggerEnter (Collider other){

		if (other.CompareTag("Rigidbodys")) {
			
			player heroplayer = other.transform.root.GetComponent<player>();
			int rigBodyPartIndex = other.transform.GetComponent<RigidBodyIndexHolder> ().Index;
			
			heroplayer.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, rigBodyPartIndex, 0, true);
		}
		
		
		BossBase bossbase = other.transform.GetComponent<BossBase>();
		if(bossbase){
			
			bossbase.ReduceHp(m_BulletAtk);			
		}
		
		//其他可攻击物体
		
		ObjectHealth otherhealth = other.transform.GetComponent<ObjectHealth>();
		
		if(otherhealth){
			
			otherhealth.ReduceHp(m_BulletAtk);
		}
	}
}
