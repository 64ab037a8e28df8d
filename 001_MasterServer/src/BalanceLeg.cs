/*
 * Pushes the legs and knees apart along the z axis whenever the gap between the two leg bodies
 * gets too small. Start caches the leg and knee bodies from the player's JointAnimationMgr. Update
 * then measures the legs every frame and applies impulses whose signs depend on the facing that
 * C_Movement reports.
 */
using UnityEngine;

public class BalanceLeg : MonoBehaviour
{
	public player mplayer ;
	Rigidbody mrightLeg ;  
	Rigidbody mleftLeg ;  
	Rigidbody mrightknee ;  
	Rigidbody mleftknee ;  
	Rigidbody hip;  
	float mLegweith ; 
	float mLegsDistance;  
	float _minDistance ;

	C_Movement mc_movement ;
	JointAnimationMgr mjointAnimationMgr ; 

	public float mBalanceForceInfector = 100f ; 
	void Start()
	{
		this.mplayer = base.GetComponent<player> ();
		this.mjointAnimationMgr = this.mplayer.m_JointAnimationMgr;
		this.mc_movement = this.mplayer.m_Movement ; 
		this.mrightLeg = this.mjointAnimationMgr.m_rightLeg ;
		this.hip = this.mjointAnimationMgr.m_hip;
		this.mleftLeg = this.mjointAnimationMgr.m_leftLeg;
		// Leg width comes from the left leg's local x scale; Update subtracts it from the centre
		// distance to get the gap between the legs.
		this.mLegweith = this.mleftLeg.transform.localScale.x;
		this.mrightknee = this.mjointAnimationMgr.m_rightknee  ;
		this.mleftknee = this.mjointAnimationMgr.m_leftknee;
		this._minDistance = 0.045f ;
	}
	void Update()
	{
		this.mLegsDistance = Vector3.Distance (this.mrightLeg.transform.position, this.mleftLeg.transform.position); 
		// Example: width 0.2 and centre distance 0.24 give a gap of 0.04, under 0.045, so impulses
		// fire; facings other than left and right get none.
		if (this.mLegsDistance - this.mLegweith < this._minDistance) {
			if (this.mc_movement.m_face == Face.left) {
				// Division runs before subtraction, so distance 0.24 and width 0.2 give 100/0.24 -
				// 0.2 ≈ 416.5, and the push grows as the legs close. Facing left, the right leg
				// and knee go to +z and the left ones to -z.
				this.mrightLeg.AddForce (Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith ), ForceMode.Impulse);
				this.mleftLeg.AddForce (- Vector3.forward  * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith), ForceMode.Impulse);
				this.mrightknee.AddForce (Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith) , ForceMode.Impulse);
				this.mleftknee.AddForce (- Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith) , ForceMode.Impulse);
			} else if (this.mc_movement.m_face == Face.right) {
				// Facing right flips the signs: the right leg and knee go to -z and the left ones
				// to +z.
				this.mrightLeg.AddForce (-Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith), ForceMode.Impulse);
				this.mleftLeg.AddForce (Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith), ForceMode.Impulse);
				this.mrightknee.AddForce (-Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith), ForceMode.Impulse);
				this.mleftknee.AddForce (Vector3.forward * (this.mBalanceForceInfector / this.mLegsDistance - this.mLegweith), ForceMode.Impulse);
			}
		}
	}
}
