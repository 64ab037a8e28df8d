/*
 * Projectile pushed once at Start that keeps facing its velocity. On its first collision it
 * damages whatever it hit, then destroys itself.
 */
using UnityEngine;

public class FeidieBullet : MonoBehaviour {

	public float m_Speed;
	public int m_BulletAtk;
	private Rigidbody m_rigid;
	public GameObject huohuaEffect;
	// Use this for initialization
	public void Start () {
		
		m_rigid = GetComponent<Rigidbody>();
		Fly ();
	}

	void Fly () {
		// Applied once; ForceMode.Acceleration ignores the body's mass.
		m_rigid.AddForce(transform.forward * m_Speed,ForceMode.Acceleration);
	}

	void Update () {
		// Skips a zero velocity, which has no direction to face.
		if(m_rigid.velocity.normalized != Vector3.zero){
			transform.forward = m_rigid.velocity.normalized;
		}
		
	}
	
	
	public void OnCollisionEnter (Collision collision){

		//玩家
		if (collision.collider.CompareTag("Rigidbodys")) {
			
			// A tagged collider is expected to have a player on its root and a
			// RigidBodyIndexHolder giving the body part index.
			player heroplayer = collision.transform.root.GetComponent<player>();
			int rigBodyPartIndex = collision.transform.GetComponent<RigidBodyIndexHolder> ().Index;
			
			heroplayer.m_healthHandle.PlayerSendTakeDamage(m_BulletAtk, gameObject, transform.forward, rigBodyPartIndex, 0, true);
		}
		//boss

		BossBase bossbase = collision.transform.GetComponent<BossBase>();
		if(bossbase){
			GameObject huohuaeffect = Instantiate(huohuaEffect,transform.position,transform.rotation)as GameObject;
			Destroy(huohuaeffect, 0.5f);		
			bossbase.ReduceHp(m_BulletAtk);			
		}
		//其他可攻击物体

		ObjectHealth otherhealth = collision.transform.GetComponent<ObjectHealth>();

		if(otherhealth){
			
			otherhealth.ReduceHp(m_BulletAtk);
		}

		//碰到地面
		if(collision.collider.CompareTag("Ground")){
			
			GameObject huohuaeffect = Instantiate(huohuaEffect,transform.position,transform.rotation)as GameObject;
			Destroy(huohuaeffect, 0.5f);	
		}
		


		// Destroyed on every collision, whether or not anything took damage.
		Destroy(gameObject);
	}

}
