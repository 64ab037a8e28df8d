/*
 * Holds the tuning numbers for a ragdoll character in three sets (normal, Big_ and Small_) as
 * public static fields shared by every player, and applies them to one player on request. Big and
 * Small set the root scale, maximum health and head balance height, scale each body part's
 * CharacterJoint anchor from the root's current scale to the new one, and assign the standing
 * force, both legs' forward force multipliers and the head twist limit. Reset returns all of
 * these to the normal set and writes the normal masses onto each part's Rigidbody. Callers reach
 * the methods through the getMe singleton and pass in the player to change on every call.
 */
using UnityEngine;


/// <summary>
/// 游戏场景物件的外观及动作表现设定参数
/// </summary>
public class PlayerRigibodyPara
{
    private player _player;
    private static PlayerRigibodyPara instance;
    private PlayerRigibodyPara()
    {
    }

    /// <summary>
    /// Created on the first getMe call and shared after that; the private constructor means getMe
    /// is the only way to obtain it.
    /// </summary>
    public static PlayerRigibodyPara getMe()
    {
        if (instance == null)
        {
            instance = new PlayerRigibodyPara();
        }
        return instance;
    }

    public void SetPlayer(player player) {
        this._player = player;
    }

    /// <summary>
    /// The normal set, which Reset applies. These are static, so changing one changes what every
    /// later call applies to every player.
    /// </summary>
    public static float scale = 1;	//缩放比例
    public static int Max_Health = 100;                                 //允许用户控制角色的血量最大值
    public static int Arm_LeftMass = 10;							        //左手臂
    public static int Arm_RightMass = 10;                                                                                                                                      //右手臂
    public static int Elbow_LeftMass = 10;						            //左手肘
    public static int Elbow_RightMass = 10;		                        //右手肘
    public static int Hand_LeftMass = 10;				                //玩家的左手（青紫色）负责控制角色的左手臂
    public static int Hand_RightMass = 10;                                                                                                                                            //玩家的右手（黄色） 负责控制角色的右手臂
    public static int HeadMass = 8;								        //头部	
    public static int Knee_LeftMass = 3;							        //左膝
    public static int Knee_RightMass = 3;							        //右膝
    public static int Leg_LeftMass = 15;				                        //玩家的左脚（蓝色） 负责控制角色的左腿
    public static int Leg_RightMass = 15;                                                                                                                           //玩家的右脚（红色） 负责控制角色的右腿
    public static int NeckMassMass = 8;							        //脖子
    public static int TorsoMass = 20;							        //躯干
    public static int HipMass = 20;								        //臀部
    public static float HeadBalanceHeight = 1.9f;                                       //用于控制角色上半身姿态（刚体头部的平衡高度）
    public static  int BalanceRotation = 30;                                            //头部平衡扶力强度限制
    public static  int m_UpMuliForceFadeSpeed = 400;				    //给角色施加的上扶力强度
    public static  int m_LegForwardForceMultiplier = 130000;			    //玩家脚对地面施加的水平摩擦力
    public static int m_LegBackForceMultiplier = -130000;				//玩家脚对地面施加的水平摩擦力
    public static int LegAngle = 90;								    //玩家脚对地面施加的水平摩擦力方向角度0-360（用于给角色提供水平行走的摩擦力）	
    public static float switchTime = 0.2f;                                              //（动画过渡时间）
    public static float Head_TwistLimit = 5;

    /// <summary>
    /// The Big set; Big reads Big_scale, Big_MaxHealth, Big_HeadBalanceHeight,
    /// Big_m_UpMuliForceFadeSpeed, the two Big leg multipliers and Big_Head_TwistLimit.
    /// </summary>
    public static float Big_scale = 2;		//缩放比例
    public static int Big_MaxHealth = 200;                        //允许用户控制角色的血量最大值
    public static int Big_Arm_LeftMass = 80;						//左手臂
    public static int Big_Arm_RightMass = 80;                    //右手臂
    public static int Big_Elbow_LeftMass = 80;						//左手肘
    public static int Big_Elbow_RightMass = 80;                      //右手肘
    public static int Big_Hand_LeftMass = 80;						//玩家的左手（青紫色）负责控制角色的左手臂
    public static int Big_Hand_RightMass = 80;                      //玩家的右手（黄色） 负责控制角色的右手臂
    public static int Big_HeadMass = 40;							//头部	
    public static int Big_Knee_LeftMass = 24;						//左膝
    public static int Big_Knee_RightMass = 24;						//右膝
    public static int Big_Leg_LeftMass = 120;						//玩家的左脚（蓝色） 负责控制角色的左腿
    public static int Big_Leg_RightMass = 120;                      //玩家的右脚（红色） 负责控制角色的右腿
    public static int Big_NeckMassMass = 64;						//脖子
    public static int Big_TorsoMass = 160;							//躯干
    public static int Big_HipMass = 160;							//臀部
    public static float Big_HeadBalanceHeight = 3.9f;                   	//用于控制角色上半身姿态（刚体头部的平衡高度）
    public static int Big_BalanceRotation = 60;                             //头部平衡扶力强度限制
    public static int Big_m_UpMuliForceFadeSpeed = 1000;			//给角色施加的上扶力强度
    /// <summary>
    /// Big gives the left leg this value and the right leg the negative back value below, so the
    /// two legs' multipliers have opposite signs.
    /// </summary>
    public static int Big_m_LegForwardForceMultiplier = 50000;			//玩家脚对地面施加的水平摩擦力
    public static int Big_m_LegBackForceMultiplier = -50000;			//玩家脚对地面施加的水平摩擦力
    public static int Big_LegAngle = 45;							//玩家脚对地面施加的水平摩擦力方向角度0-360（用于给角色提供水平行走的摩擦力）	
    public static float Big_switchTime = 0.3f;                          //动画过渡时间
    public static float Big_Head_TwistLimit = 5;


    /// <summary>
    /// The Small set; Small reads Small_MaxHealth, Small_HeadBalanceHeight,
    /// Small_m_UpMuliForceFadeSpeed and Small_Head_TwistLimit, while its scale factor and leg
    /// multipliers are written as literals inside Small.
    /// </summary>
    public static float Small_scale = 2;	//缩放比例
    public static int Small_MaxHealth = 70;						//允许用户控制角色的血量最大值
    public static int Small_Arm_LeftMass = 80;						//左手臂
    public static int Small_Arm_RightMass = 80;               //右手臂
    public static int Small_Elbow_LeftMass = 80;					//左手肘
    public static int Small_Elbow_RightMass = 80;              //右手肘
    public static int Small_Hand_LeftMass = 80;						//玩家的左手（青紫色）负责控制角色的左手臂
    public static int Small_Hand_RightMass = 80;              //玩家的右手（黄色） 负责控制角色的右手臂
    public static int Small_HeadMass = 40;							//头部	
    public static int Small_Knee_LeftMass = 24;					//左膝
    public static int Small_Knee_RightMass = 24;						//右膝
    public static int Small_Leg_LeftMass = 120;					//玩家的左脚（蓝色） 负责控制角色的左腿
    public static int Small_Leg_RightMass = 120;             //玩家的右脚（红色） 负责控制角色的右腿
    public static int Small_NeckMassMass = 64;						//脖子
    public static int Small_TorsoMass = 160;						//躯干
    public static int Small_HipMass = 160;							//臀部
    public static float Small_HeadBalanceHeight = 1.45f;					//用于控制角色上半身姿态（刚体头部的平衡高度）
    public static int Small_BalanceRotation = 60;                           //头部平衡扶力强度限制
    public static int Small_m_UpMuliForceFadeSpeed = 150;			//给角色施加的上扶力强度
    public static int Small_m_LegForwardForceMultiplier = 50000;			//玩家脚对地面施加的水平摩擦力
    public static int Small_m_LegBackForceMultiplier = -50000;		    //玩家脚对地面施加的水平摩擦力
    public static int Small_LegAngle = 45;							//玩家脚对地面施加的水平摩擦力方向角度0-360（用于给角色提供水平行走的摩擦力）	
    public static float Small_switchTime = 0.3f;                        //（动画过渡时间）
    /// <summary>
    /// Small passes this value to ChangeCharacterJoint.
    /// </summary>
    public static float Small_Head_TwistLimit = 5;

    /// <summary>
    /// Sets the root's scale to size on every axis and scales the thirteen joint anchors from the
    /// root's current scale to it, so the anchors match the body however often it is called. For
    /// example, an anchor of (0, 0.5, 0) becomes (0, 1, 0) at size 2, stays there at size 2 again,
    /// and becomes (0, 0.25, 0) at 0.5. Each lookup takes the first matching part component under
    /// the player, and the chained calls throw if that part or its CharacterJoint is absent.
    /// </summary>
    void Resize(player _player, float size)
    {
        float multiple = size / _player.transform.localScale.x;
        _player.transform.localScale = new Vector3(size, size, size);
        CharacterJoint joint1 = _player.GetComponentInChildren<Head>().GetComponent<CharacterJoint>();
        joint1.anchor *= multiple;
        CharacterJoint joint2 = _player.GetComponentInChildren<LeftArm>().GetComponent<CharacterJoint>();
        joint2.anchor *= multiple;
        CharacterJoint joint3 = _player.GetComponentInChildren<RightArm>().GetComponent<CharacterJoint>();
        joint3.anchor *= multiple;
        CharacterJoint joint5 = _player.GetComponentInChildren<Neck>().GetComponent<CharacterJoint>();
        joint5.anchor *= multiple;
        CharacterJoint joint6 = _player.GetComponentInChildren<Torso>().GetComponent<CharacterJoint>();
        joint6.anchor *= multiple;
        CharacterJoint joint7 = _player.GetComponentInChildren<LeftElbow>().GetComponent<CharacterJoint>();
        joint7.anchor *= multiple;
        CharacterJoint joint8 = _player.GetComponentInChildren<RightElbow>().GetComponent<CharacterJoint>();
        joint8.anchor *= multiple;
        CharacterJoint joint9 = _player.GetComponentInChildren<LeftHand>().GetComponent<CharacterJoint>();
        joint9.anchor *= multiple;
        CharacterJoint joint10 = _player.GetComponentInChildren<RightHand>().GetComponent<CharacterJoint>();
        joint10.anchor *= multiple;
        CharacterJoint joint11 = _player.GetComponentInChildren<LeftLeg>().GetComponent<CharacterJoint>();
        joint11.anchor *= multiple;
        CharacterJoint joint12 = _player.GetComponentInChildren<RightLeg>().GetComponent<CharacterJoint>();
        joint12.anchor *= multiple;
        CharacterJoint joint13 = _player.GetComponentInChildren<LeftKnee>().GetComponent<CharacterJoint>();
        joint13.anchor *= multiple;
        CharacterJoint joint14 = _player.GetComponentInChildren<RightKnee>().GetComponent<CharacterJoint>();
        joint14.anchor *= multiple;
    }

    //设置大号的角色状态
    public void Big(player _player)
    {
        Resize(_player, Big_scale);
        _player.m_Max_Health = PlayerRigibodyPara.Big_MaxHealth;
        _player.m_SetRigidbodysPara.m_headBalanceHeight = PlayerRigibodyPara.Big_HeadBalanceHeight;
        // The standing force and leg multipliers are assigned outright.
        _player.GetComponent<StayStanding>().m_UpMuliForceFadeSpeed = PlayerRigibodyPara.Big_m_UpMuliForceFadeSpeed;
        _player.GetComponentInChildren<LeftLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = PlayerRigibodyPara.Big_m_LegForwardForceMultiplier;
        // The right leg's forwardForceMultiplier gets the back value, -50000, while the left leg
        // gets +50000.
        _player.GetComponentInChildren<RightLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = PlayerRigibodyPara.Big_m_LegBackForceMultiplier;
        _player.GetComponentInChildren<Head>().ChangeCharacterJoint(Big_Head_TwistLimit);
    }

    /// <summary>
    /// 小号
    /// </summary>
    /// <param name="_player"></param>
    public void Small(player _player)
    {
        // Uses a literal 0.5 as its size.
        Resize(_player, 0.5f);
        _player.m_Max_Health = PlayerRigibodyPara.Small_MaxHealth;
        _player.m_SetRigidbodysPara.m_headBalanceHeight = PlayerRigibodyPara.Small_HeadBalanceHeight;

        _player.GetComponent<StayStanding>().m_UpMuliForceFadeSpeed = PlayerRigibodyPara.Small_m_UpMuliForceFadeSpeed;
        // These are literals, +150000 for the left leg and -150000 for the right, so editing the
        // Small_ leg fields does not change what Small applies.
        _player.GetComponentInChildren<LeftLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = 150000f;
        _player.GetComponentInChildren<RightLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = -150000f;
        _player.GetComponentInChildren<Head>().ChangeCharacterJoint(Small_Head_TwistLimit);
    }


    /// <summary>
    /// 重置角色
    /// </summary>
    /// <param name="_player"></param>
    public void Reset(player _player)
    {
        // Writes scale, maximum health, head balance height, the joint anchors (back from the
        // root's current scale), the standing force, the leg multipliers, the normal masses and
        // the head twist limit.
        _player.m_Max_Health = PlayerRigibodyPara.Max_Health;
        _player.m_SetRigidbodysPara.m_headBalanceHeight = PlayerRigibodyPara.HeadBalanceHeight;
        Resize(_player, scale);
        _player.GetComponent<StayStanding>().m_UpMuliForceFadeSpeed = PlayerRigibodyPara.m_UpMuliForceFadeSpeed;
        _player.GetComponentInChildren<LeftLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = PlayerRigibodyPara.m_LegForwardForceMultiplier;
        _player.GetComponentInChildren<RightLeg>().GetComponent<C_JointAnimation>().animatioinInfo.forwardForceMultiplier = PlayerRigibodyPara.m_LegBackForceMultiplier;
        // Masses are looked up through Arm_L, Elbow_L, Hand_L and their right-side versions, not
        // the LeftArm-style components Big and Small use for anchors, so the player needs both
        // sets of component types present.
        _player.GetComponentInChildren<Head>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.HeadMass;
        _player.GetComponentInChildren<Arm_L>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Arm_LeftMass;
        _player.GetComponentInChildren<Arm_R>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Arm_RightMass;
        _player.GetComponentInChildren<Neck>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.NeckMassMass;
        _player.GetComponentInChildren<Torso>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.TorsoMass;
        _player.GetComponentInChildren<Elbow_L>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Elbow_LeftMass;
        _player.GetComponentInChildren<Elbow_R>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Elbow_RightMass;
        _player.GetComponentInChildren<Hand_L>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Hand_LeftMass;
        _player.GetComponentInChildren<Hand_R>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Hand_RightMass;
        _player.GetComponentInChildren<Hip>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.HipMass;
        _player.GetComponentInChildren<LeftLeg>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Leg_LeftMass;
        _player.GetComponentInChildren<RightLeg>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Leg_RightMass;
        _player.GetComponentInChildren<LeftKnee>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Knee_LeftMass;
        _player.GetComponentInChildren<RightKnee>().GetComponent<Rigidbody>().mass = PlayerRigibodyPara.Knee_RightMass;
        _player.GetComponentInChildren<Head>().ChangeCharacterJoint(Head_TwistLimit);
    }
}
