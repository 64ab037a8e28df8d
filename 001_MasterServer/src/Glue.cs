/*
 * Glues a sphere to a player's body part. On the server, a hit by a "Rigidbodys" body, while the
 * parent Mucus allows adhesion and no joint exists, only sends a glue state naming this object,
 * the player and the body index. AddJoint, given those ids, builds the ConfigurableJoint. While
 * joined, Update disables the collider and zeroes the player's StayStanding gravity factor each
 * frame; once the joint is gone, the collider returns. StateSync resends the attachment on the
 * scene's sync event.
 */
using UnityEngine;

public class Glue : MonoBehaviour
{
    public long m_uuid;
    public float m_BreakForce = 6000;
    private Collider m_col;
    private StayStanding m_info;
    private ConfigurableJoint m_joint;
    private Rigidbody m_rig;
    private bool m_IsServer;
    private Mucus m_Mucus;
	private bool Canadherency()
	{

		if (m_Mucus.isadherency == false)
		{ 
			return false;
		}
		return true;
	}

    private void Start()
    {
        m_rig = GetComponent<Rigidbody>();
        m_col = GetComponent<SphereCollider>();
        m_Mucus = transform.parent.GetComponent<Mucus>();
        m_IsServer = CommonConstants.isServer;
        // The sphere sits at its parent's origin and stays kinematic until a joint is made.
        transform.localPosition = Vector3.zero;
        m_rig.isKinematic = true;

        NetworkSyncObject obj = transform.parent.GetComponent<NetworkSyncObject>();
        // m_uuid comes from the parent's NetworkSyncObject, so messages identify the parent
        // object.
        m_uuid = obj.m_Index;
        if (!m_IsServer) return;
        pClientInitScene.getMe().oBJStateSync += StateSync;
    }

    private void Update()
    {
        if (m_joint != null)
        {
            m_col.enabled = false;

            if (m_info != null)
            {
                m_info.m_gravityFactor = 0;
            }
        }
        else
        {
            m_col.enabled = true;
            m_info = null;
        }
    }

    private void fix()
    {
       
    }



    public void AddJoint(int playerid,int rigindex)
    {
        player p= Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        if (!p)
        {
            return;
        }

        PlayerRigidBodyMgr playerRigidBodyMgr = p.m_PlayerRigidBodyMgr;

        Rigidbody attachBody =playerRigidBodyMgr.getRigidbody(rigindex);
        if(!attachBody)
        {
            return;
        }

        if (m_rig)
        {
            // Made non-kinematic so the joint can move it with the player's body.
            m_rig.isKinematic = false;
        }

        Destroy(m_joint);
        m_joint = gameObject.AddComponent<ConfigurableJoint>();
        m_joint.angularXMotion = ConfigurableJointMotion.Limited;
        m_joint.angularYMotion = ConfigurableJointMotion.Limited;
        m_joint.angularZMotion = ConfigurableJointMotion.Limited;
        SoftJointLimit jointLimit = m_joint.angularYLimit;
        // The angular limits come to ±30° on X and 30° on Y and Z. The same struct is reused, so
        // its limit is set to -30 only after the positive assignments.
        jointLimit.limit = 30;
        m_joint.angularYLimit = jointLimit;
        m_joint.highAngularXLimit = jointLimit;
        m_joint.angularZLimit = jointLimit;
        jointLimit.limit = -30;
        m_joint.lowAngularXLimit = jointLimit;
        m_joint.xMotion = ConfigurableJointMotion.Locked;
        m_joint.yMotion = ConfigurableJointMotion.Locked;
        m_joint.zMotion = ConfigurableJointMotion.Locked;
        m_joint.projectionMode = JointProjectionMode.PositionAndRotation;

        // The anchor sits at the attached body's origin, in local space. With every linear axis
        // locked, the two stay pinned together there.
        m_joint.anchor = gameObject.transform.InverseTransformPoint(attachBody.transform.position);
        m_joint.connectedBody = attachBody;
        // Exceeding m_BreakForce, 6000 by default, breaks the joint, and Update then re-enables
        // the collider.
        m_joint.breakForce = m_BreakForce;

        m_info = p.m_StayStanding;

    }

    private void OnCollisionEnter(Collision collision)
    {
		if (!Canadherency())
		{
			return;
		}
        // Only the server reacts to contacts; the joint itself is built by AddJoint.
        if (m_joint == null && collision.transform.tag == "Rigidbodys" && m_IsServer)
        {
            player p= collision.transform.root.GetComponent<player>();
            if (!p)
            {
                return;
            }

            int rigindex = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;  ///刚体序列

            
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_glue, m_uuid, p.m_playid, rigindex);

        }
    }




    private void OnDestroy()
    {
        if (!m_IsServer) return;
        pClientInitScene.getMe().oBJStateSync -= StateSync;
    }

    private void StateSync()
    {
        if (m_joint)
        {
            Rigidbody attachBody = m_joint.connectedBody;

            player p = attachBody.transform.root.GetComponent<player>();
            if (!p)
            {
                return;
            }

            int rigindex = attachBody.transform.GetComponent<RigidBodyIndexHolder>().Index;  ///刚体序列
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_glue, m_uuid, p.m_playid, rigindex);
        }
    }



}
