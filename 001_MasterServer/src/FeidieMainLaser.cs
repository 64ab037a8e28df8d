/*
 * Continuous beam. Every frame two parallel raycasts, each offset half of m_Width to one side,
 * find the nearest hit, and the LineRenderer and glow are stretched to it. Damage goes to that
 * target at most once per TakeDamageInterval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FeidieMainLaser : MonoBehaviour {

	[HideInInspector]
	public LineRenderer m_lineRenderer;

	public int m_DamageSize = 1;
	public Transform m_jiguangglow;
	public float TakeDamageInterval = 0.1f;
	public float m_Width;

	public bool isHardStraight;
	private float TakeDamage;
	private float m_updatetime;

	void Start (){
		
		m_lineRenderer = GetComponentInChildren<LineRenderer>();


		// Starting at the interval lets the first frame with a target deal damage.
		TakeDamage = TakeDamageInterval;
	}
	
	void Update (){
			
		TakeDamage += Time.deltaTime;
		
		ShootLaser();
	}
	
	public void ShootLaser (){

		List<RaycastHit> rh = new List<RaycastHit> ();
		ShootRay (transform.position + transform.right * m_Width/2, transform.forward,rh);
		ShootRay (transform.position - transform.right * m_Width/2, transform.forward,rh);

		// Hits at 12 and 8 give 8, and the line ends 7 units ahead. With no hit the result keeps
		// distance 10000 and a null transform, so the beam draws to 9999 units and deals no
		// damage.
		RaycastHit deterRh = MinDisRaycasthit (rh);

		m_lineRenderer.SetPosition(0, transform.position);
		m_lineRenderer.SetPosition(1, transform.position + transform.forward * (deterRh.distance-1));

		if(m_jiguangglow){

			m_jiguangglow.position = (transform.position + transform.forward * (deterRh.distance-1));
		}

		if (!deterRh.transform) {
			
			return;
		}

		if (TakeDamage < TakeDamageInterval) {

			return;		
		}
		
		
		// The timer resets only after a target was found and the interval passed.
		TakeDamage = 0;


		
		if (deterRh.transform.CompareTag ("Rigidbodys")) {

			player heroplayer = deterRh.transform.root.GetComponent<player> ();
			int rigBodyPartIndex = deterRh.transform.GetComponent<RigidBodyIndexHolder> ().Index;
			
			// A zero direction is passed here, unlike the bullets, which pass their forward
			// vector.
			heroplayer.m_healthHandle.PlayerSendTakeDamage (m_DamageSize, gameObject, Vector3.zero, rigBodyPartIndex,0,isHardStraight);

		}

		BossBase bossbase = deterRh.transform.GetComponent<BossBase>();
		if(bossbase){
			
			bossbase.ReduceHp(m_DamageSize);		
		}

		//其他可攻击物体
		
		ObjectHealth otherhealth = deterRh.transform.GetComponent<ObjectHealth>();
		
		if(otherhealth){
			
			otherhealth.ReduceHp(m_DamageSize);
		}

		
	}

	public void ShootRay (Vector3 Position, Vector3 Direction, List<RaycastHit> raycastHitN) {
		
		Ray ray = new Ray (Position, Direction);
		
		RaycastHit temRaycastHit;
		
		// Rays reach 100 units; trigger colliders are ignored so they do not stop the beam.
		if (Physics.Raycast (ray, out temRaycastHit, 100, 2304, QueryTriggerInteraction.Ignore)) {

			raycastHitN.Add(temRaycastHit);
			
		}
	}

	public RaycastHit MinDisRaycasthit(List<RaycastHit> raycastHitN){

		RaycastHit raycastHit;
		
		raycastHit = new RaycastHit();
		
		// The start value is larger than any real hit, since rays stop at 100.
		raycastHit.distance = 10000;
		
		for (int i = 0;i<raycastHitN.Count;i++) {

			if (raycastHitN [i].distance < raycastHit.distance) {
			
				raycastHit = raycastHitN [i];
			
			}	
		}

		return raycastHit;
	}
}
