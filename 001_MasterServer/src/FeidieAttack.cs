/*
 * Weapon logic for the vehicle. Three cooldown counters grow each frame and gate the main weapon
 * and a secondary weapon that cycles through a click sequence. Every request either goes to the
 * network as SendAttack with 0 for normal, 1 for charge or 2 for main when logged in, or runs the
 * local effect directly through NormalAttack, ChargeAttack or MainAttack. The effects chain
 * through TimerMgr delays and a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class FeidieAttack : MonoBehaviour {
	/// <summary>
	/// Cooldowns in seconds; the counters below are compared against them.
	/// </summary>
	public float m_MainAttackCD = 5;
	public float m_FuAttackCD1 = 1;
	public float m_FuAttackCD2 = 2;
	
	public float m_houzuoli;
	private int m_clickCount;
	
	private float m_MainAttackCDCount;
	private float m_FuAttackCD1Count;
	private float m_FuAttackCD2Count;

	private Feidie m_feidie;
	private Rigidbody m_rig;

	public Transform paokou1;
	public Transform paokou2;
	public Transform zhupaokou;
	public FeidieBullet m_BulletPrefab;
	public FeidieFuLaser m_FuLaserPrefab;
	public FeidieMainLaser m_feidieMainLaser;

	public SkeletonAnimation m_FeidieAnimation;
	public SkeletonAnimation m_zuopaokouAnimation;
	public SkeletonAnimation m_youpaokouAnimation;

	public ParticleSystem m_zuopaokouParticle1;
	public ParticleSystem m_youpaokouParticle1;
	public ParticleSystem m_zuopaokouParticle2;
	public ParticleSystem m_youpaokouParticle2;
	
	private string m_daiji = "daiji";
	private string m_xuli = "xuli";
	private string m_paonormol = "wuqihuoshou";
	private string m_paoxuli = "bianxing";
	// Use this for initialization
	void Start () {

		// Counters start at full cooldown so every weapon is ready at once.
		m_MainAttackCDCount = m_MainAttackCD;
		m_FuAttackCD1Count = m_FuAttackCD1;
		m_FuAttackCD2Count = m_FuAttackCD2;

		m_feidie = GetComponent<Feidie>();
		
		m_rig = GetComponent<Rigidbody>();
		
	}
	void Update () {

		CountTime();
	}

	void CountTime ()
	{

		m_MainAttackCDCount += Time.deltaTime;
		m_FuAttackCD1Count += Time.deltaTime;
		m_FuAttackCD2Count += Time.deltaTime;

		if(m_feidie.m_mobileController == null){
			
			return;
		}
		
		// Only main weapon progress is shown; the counters keep growing without bound, which is
		// fine because they are only compared with "less than".
		m_feidie.m_mobileController.SetCoolingtime(m_MainAttackCDCount,m_MainAttackCD);

		
	}	
	void SendNormalAttack ()
	{

		if(clientMsgLogin.getMe().m_islogin_pclient){

			pClientMsgFlyMechaAttack.getMe().SendAttack(0);
		}else{

			NormalAttack();
		}
	}
	
	void SendChargeAttack ()
	{

		if(clientMsgLogin.getMe().m_islogin_pclient){
			pClientMsgFlyMechaAttack.getMe().SendAttack(1);
		}else{
			
			ChargeAttack();
		}
		
	}

	IEnumerator FupaoShoot () {
		
		
		// Three volleys 0.1 seconds apart, two bullets per volley.
		for(int i = 0; i < 3; i++)
		{

						CreatBullet ();			
						yield return new WaitForSeconds (0.1f);

		}

	}
	



	void CreatBullet () {

		m_zuopaokouParticle1.Play ();
		m_youpaokouParticle1.Play ();


		FeidieBullet zuoBullet = Instantiate(m_BulletPrefab, paokou1.position, paokou1.rotation);
		FeidieBullet youBullet = Instantiate(m_BulletPrefab, paokou2.position, paokou2.rotation);		
		// Recoil pushes the body opposite the left bullet's facing, scaled by Time.deltaTime.
		m_rig.AddForce(-zuoBullet.transform.forward * m_houzuoli * Time.deltaTime);
	}

	void CreatFuLaser () {

		FeidieFuLaser zuoLaser = Instantiate(m_FuLaserPrefab, paokou1.position, paokou1.rotation);
		FeidieFuLaser youLaser = Instantiate(m_FuLaserPrefab, paokou2.position, paokou2.rotation);
		
		m_zuopaokouAnimation.state.SetAnimation (0, m_paonormol, false);
		m_youpaokouAnimation.state.SetAnimation (0, m_paonormol, false);

		m_rig.AddForce(-zuoLaser.transform.forward * m_houzuoli * Time.deltaTime);
	}
	void CreatMainLaser () {
		
		// Movement drops to half speed while firing; the timer later destroys the laser, restores
		// normal move and speed 1, and hides the zhupaokou child that MainAttack turned on.
		m_feidie.m_feidieMove.SetSmallMove ();
		m_feidie.m_feidieMove.ChangeSpeedScale (0.5f);
		
		m_FeidieAnimation.state.SetAnimation (0, m_daiji, false);
		// Parented to zhupaokou so the beam follows the muzzle.
		FeidieMainLaser laser = Instantiate(m_feidieMainLaser, zhupaokou.position, zhupaokou.rotation,zhupaokou);



		Singleton<TimerMgr>.getMe ().CreateTimer (() => {
			
			Destroy(laser.gameObject);
			m_feidie.m_feidieMove.SetNormolMove();
			m_feidie.m_feidieMove.ChangeSpeedScale(1f);
			
			zhupaokou.GetChild(0).gameObject.SetActive(false);
			
		}, 2.0f, 1);
	}



	public void MainWeaponAttack ()
	{
		if (m_MainAttackCDCount < m_MainAttackCD) {
			return;
		}
		
		// The cooldown starts when the request is made, before any network round trip, so repeat
		// presses inside the cooldown are dropped.
		m_MainAttackCDCount = 0.0f;

		if(clientMsgLogin.getMe().m_islogin_pclient){
			pClientMsgFlyMechaAttack.getMe().SendAttack(2);
		}else{

			MainAttack();
		}
		
	}

	public void FuWeaponAttack ()
	{
					//炮1连击
		if(m_clickCount == 0){
			if (m_FuAttackCD2Count < m_FuAttackCD2) {
				return;
			}
			
			SendNormalAttack();
			m_clickCount++;
		}
		//炮2连击
		else if(m_clickCount >= 3){
		if (m_FuAttackCD1Count < m_FuAttackCD1) {
						return;
				}
			
			SendChargeAttack();
			m_clickCount = 0;
		}//炮3连击
		else{
			if (m_FuAttackCD1Count < m_FuAttackCD1) {
				return;
			}
			
			SendNormalAttack();
			m_clickCount++;
		}
		
			// Reached only when a shot was sent; rejected attempts return early and leave both
			// counters running.
			m_FuAttackCD1Count = 0.0f;
			m_FuAttackCD2Count = 0.0f;
		
	}

	public void NormalAttack()
	{
		StartCoroutine (FupaoShoot ());


	}
	public void ChargeAttack()
	{
		// Charge sequence: transform animation now, muzzle particles at 0.5 s, lasers at 1 s.
		m_zuopaokouAnimation.state.SetAnimation(0,m_paoxuli,false);
		m_youpaokouAnimation.state.SetAnimation(0,m_paoxuli,false);

		Singleton<TimerMgr>.getMe().CreateTimer(()=>{
			
			m_zuopaokouParticle2.Play();
			m_youpaokouParticle2.Play();
		},0.5f,1);
		
		Singleton<TimerMgr>.getMe().CreateTimer(CreatFuLaser,1.0f,1);
	}
	public void MainAttack () {

		// The charging animation and muzzle child show at once; the laser itself appears 1 second
		// later in CreatMainLaser.
		m_FeidieAnimation.state.SetAnimation(0,m_xuli,false);
		zhupaokou.GetChild (0).gameObject.SetActive (true);
		Singleton<TimerMgr>.getMe().CreateTimer(CreatMainLaser,1.0f,1);
	}
}
