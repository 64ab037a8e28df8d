/*
 * Pushes the ragdoll's arm and elbow rigidbodies away from the torso every frame, which keeps the
 * arms spread. Start caches the bodies from the player's JointAnimationMgr. Update applies an
 * acceleration along the torso-to-limb direction divided by the distance, so the push weakens as
 * the limb moves farther out.
 */
using UnityEngine;

public class ArmHandler : MonoBehaviour {

    public player mplayer;

    Rigidbody mleftArm;
    Rigidbody mrightArm;

    Rigidbody mright_elow;
    Rigidbody mleft_elow;
    Rigidbody mtorse;
    Rigidbody mhip;

    float mleftArm_hipDistance;
    float mrightArm_hipDistance;

    public float mBalanceForceInfector = 2;

    JointAnimationMgr mjointAnimationMgr;
    C_Movement mc_Movement;
    // Use this for initialization
    void Start()
    {
         // Replaces any player assigned in the Inspector with the one on this object.
         mplayer = GetComponent<player>();

        mjointAnimationMgr = mplayer.m_JointAnimationMgr;
        mc_Movement = mplayer.m_Movement;

        mhip = mjointAnimationMgr.m_hip;

        mtorse = mjointAnimationMgr.m_torso;

        mright_elow = mjointAnimationMgr.m_rightelbow;

        mleft_elow = mjointAnimationMgr.m_leftelbow;

        mleftArm = mjointAnimationMgr.m_leftArm;

        mrightArm = mjointAnimationMgr.m_rightArm;
	}
	
	// Update is called once per frame
	void Update () {
        // Elbows get 0.6 of the factor: with the default factor 2 and an elbow 0.5 units from the
        // torso, the acceleration is 2 * 0.6 / 0.5 = 2.4.
        mleft_elow.AddForce(mBalanceForceInfector*0.6f * (mleft_elow.position - mtorse.position).normalized / (mleft_elow.position - mtorse.position).magnitude, ForceMode.Acceleration);
        mright_elow.AddForce(mBalanceForceInfector*0.6f * (mright_elow.position - mtorse.position).normalized / (mright_elow.position - mtorse.position).magnitude, ForceMode.Acceleration);

        // Arms use the full factor: 1 unit away with factor 2 gives an acceleration of 2, and 2
        // units away gives 1.
        mleftArm.AddForce(mBalanceForceInfector * (mleftArm.position - mtorse.position).normalized / (mleftArm.position - mtorse.position).magnitude, ForceMode.Acceleration);
        mrightArm.AddForce(mBalanceForceInfector * (mrightArm.position - mtorse.position).normalized / (mrightArm.position - mtorse.position).magnitude, ForceMode.Acceleration);
	}
}
