/*
 * Registers the player's movement, attack, hit and death states with the state manager and defines
 * each of them. Every state gets enter when it becomes current, loop each frame while current, and
 * exit when the manager asks to switch; an exit returning false blocks the switch. Movement states
 * set m_Movement.m_state on enter, run, walk and crouch drive movement every loop, and jumps act
 * once on enter. The attack states rely on PlayerAttack_4v4's cooldown to return to idle, and the
 * two hit states share a timed flow: stop reload, effect, knockback, then server-only damage.
 */
using UnityEngine;

/// <summary>
/// 玩家状态类
/// </summary>
public class PlayerStateMgr_4v4 : basePlayerStateMgr_4v4
{
    public Player_4v4 m_player; //玩家对象

    //小怪ai
    public playerAi_xiaobeiji_4v4 m_playerAi_xiaobeiji;

    public PlayerStateMgr_4v4(Player_4v4 player)
	{
		m_player = player;
        // init needs m_player already set, because its closing ChangeState reads it through the
        // new idle state.
        init();
	}
	
	public  void init()
	{
        // Each state registers under its own m_type; a second state with the same type would
        // replace the first.
        addState(new playerAi_idle_4v4(this));

        addState(new playerAi_run_right_4v4(this));
        addState(new playerAi_run_left_4v4(this));
        addState(new playerAi_walk_right_4v4(this));
        addState(new playerAi_walk_left_4v4(this));

        addState(new playerAi_xiadun_left_4v4(this));
        addState(new playerAi_xiadun_right_4v4(this));
        addState(new playerAi_xiadun_4v4(this));

        addState(new playerAi_jump_4v4(this));
        addState(new playerAi_jump_left_4v4(this));
        addState(new playerAi_jump_right_4v4(this));

        addState(new playerAi_att_4v4(this));
        addState(new playerAi_ColdWeaponAtt_4v4(this));
        addState(new playerAi_beiji_4v4(this));

        addState(new playerAi_dead_4v4(this));

        //特殊
        m_playerAi_xiaobeiji = new playerAi_xiaobeiji_4v4(this);
        // With no current state yet, this switch skips any exit and enters idle. On a client whose
        // player canControl it also sends the idle state.
        ChangeState(e_play_State_type.e_AiType_Idle);  
    }

    public override void loop()
	{
        base.loop();
        // The light-hit state runs every frame after the current state and does nothing while
        // inactive.
        m_playerAi_xiaobeiji.loop();
	}

    public void Update()
    {
    }
}

/// <summary>
/// 可通用player玩家的各种待机
/// 需注意method：xiadun、walk、run的x轴不可移动
/// </summary>
class playerAi_idle_4v4 : basePlayerState_4v4
{
    /// <summary>
    /// Each state's constructor sets m_type, the key the manager stores it under and the value the
    /// base exit compares against.
    /// </summary>
    public playerAi_idle_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_Idle;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        // Idle only sets the movement state to none and its loop does nothing, so the player stays
        // idle until something else calls ChangeState.
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.none;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    { 
        return true;
    }
}

/// <summary>
/// 向左跑
/// </summary>
class playerAi_run_left_4v4 : basePlayerState_4v4
{
    public playerAi_run_left_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_run_left;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.back;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // The base exit refuses a switch to the same type, so repeated run-left requests neither
        // re-enter nor send a new sync message.
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        // Running is driven by calling MoveLeft every frame while this state is current, not once
        // on entry.
        m_PlayerStateMgr.m_player.m_Movement.MoveLeft();
        return true;
    }
}

/// <summary>
/// 向右跑
/// </summary>
class playerAi_run_right_4v4 : basePlayerState_4v4
{
    public playerAi_run_right_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_run_right;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.forward;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        // Mirrors run-left: the forward movement state on enter, then MoveRight each frame.
        m_PlayerStateMgr.m_player.m_Movement.MoveRight();
        return true;
    }
}

/// <summary>
/// 向右弱行
/// </summary>
class playerAi_walk_right_4v4 : basePlayerState_4v4
{
    public playerAi_walk_right_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_walk_right;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.R_walk;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        // Walking works like running but uses the R_walk movement state and calls WalkRight each
        // frame.
        m_PlayerStateMgr.m_player.m_Movement.WalkRight();
        return true;
    }
}

/// <summary>
/// 向左弱行
/// </summary>
class playerAi_walk_left_4v4 : basePlayerState_4v4
{
    public playerAi_walk_left_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_walk_left;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.L_walk;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_PlayerStateMgr.m_player.m_Movement.WalkLeft();
        return true;
    }
}

/// <summary>
/// 左下蹲
/// </summary>
class playerAi_xiadun_left_4v4 : basePlayerState_4v4
{
    public playerAi_xiadun_left_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_xiadun_left;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.L_down;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        // Crouching sets its movement state on enter and repeats Down_Left every frame.
        m_PlayerStateMgr.m_player.m_Movement.Down_Left();
        return true;
    }
}

/// <summary>
/// 右下蹲
/// </summary>
class playerAi_xiadun_right_4v4 : basePlayerState_4v4
{
    public playerAi_xiadun_right_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_xiadun_right;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.R_down;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_PlayerStateMgr.m_player.m_Movement.Down_Right();
        return true;
    }
}

/// <summary>
/// 正下蹲
/// </summary>
class playerAi_xiadun_4v4 : basePlayerState_4v4
{
    public playerAi_xiadun_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_xiadun;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.down;
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_PlayerStateMgr.m_player.m_Movement.Down();
        return true;
    }
}

/// <summary>
/// 跳
/// </summary>
class playerAi_jump_4v4 : basePlayerState_4v4
{
    public playerAi_jump_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.up;
        // The jump starts once on enter and loop does nothing, so leaving this state is up to
        // other ChangeState calls.
        m_PlayerStateMgr.m_player.m_Movement.Jump();
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        return true;
    }
}

/// <summary>
/// 左上跳
/// </summary>
class playerAi_jump_left_4v4 : basePlayerState_4v4
{
    public playerAi_jump_left_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump_left;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.leftUp;
        // Same pattern as the plain jump, using the leftUp state and one UP_Left call on entry.
        m_PlayerStateMgr.m_player.m_Movement.UP_Left();
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        return true;
    }
}

/// <summary>
/// 右上跳
/// </summary>
class playerAi_jump_right_4v4 : basePlayerState_4v4
{
    public playerAi_jump_right_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump_right;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.rightUp;
        m_PlayerStateMgr.m_player.m_Movement.UP_Right();
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        return true;
    }
}
/// <summary>
/// 可通用player玩家的攻击状态
/// 需注意method：Attack、ColdWeaponAttack_1（剑仙）、ColdWeaponAttack_2（长矛）、
/// </summary>
class playerAi_att_4v4 : basePlayerState_4v4
{
    public playerAi_att_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_att;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        // ChangeState does not check this false. The state is already current when enter runs, so
        // with null data it stays current without attacking, and its loop returns to idle as soon
        // as the cooldown allows.
        if (data == null)
        {
            return false;
        }
        // data must be a boxed Vector3; any other type makes this cast throw InvalidCastException.
        Vector3 attdir = (Vector3)data;

        m_PlayerStateMgr.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        // Resetting the count starts the cooldown that loop waits on; PlayerAttack_4v4.Update
        // counts it up again.
        m_PlayerStateMgr.m_player.m_PlayerAttack.m_Attack_CD_Count = 0;
        BehaviorControl_4v4 behaviorControl = m_PlayerStateMgr.m_player.m_BehaviorControl;

        // The camera shakes only when a screen-shake instance exists and this player is under
        // local control.
        if (Singleton<ScreenShake_4v4>.getMe() != null && m_PlayerStateMgr.m_player != null
            && m_PlayerStateMgr.m_player.canControl())
        {
            Singleton<CameraAI_4v4>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, attdir, 0.5f, 0.2f);
        }

        // The empty attack runs on server and client alike, after the cooldown has been reset.
        behaviorControl.EmptyAttack(attdir);
        return true;
    }

    /// <summary>
    /// Unlike the base exit, every request is accepted, including another attack, so a new attack
    /// can restart this state and its cooldown mid-swing.
    /// </summary>
    public override bool exit(e_play_State_type _type, object data)
    {
        // 可以被打断
        if (_type == e_play_State_type.e_AiType_beiji)
        {
            return true;
        }

        if (_type == e_play_State_type.e_AiType_dead)
        {
            return true;
        }

        return true;
    }

    public override bool loop()
    {
        PlayerAttack_4v4 playerAttack = m_PlayerStateMgr.m_player.m_PlayerAttack;
        // CanAttack also clears m_CanMakeDamageNoWeapon. For example, with m_AttackSpeed 2 this
        // state returns to idle about 2 seconds after enter reset the count.
        if (playerAttack.CanAttack())
        {
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        }

        return true;
    }
}

/// <summary>
/// 冷兵器攻击
/// </summary>
class playerAi_ColdWeaponAtt_4v4 : basePlayerState_4v4
{
    public playerAi_ColdWeaponAtt_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_coldWeaponAtt;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        if (data == null)
        {
            return false;
        }
        Vector3 attdir = (Vector3)data;

        m_PlayerStateMgr.m_player.m_PlayerAttack.m_CanMakeDamageNoWeapon = true;
        m_PlayerStateMgr.m_player.m_PlayerAttack.m_Attack_CD_Count = 0;
        BehaviorControl_4v4 behaviorControl = m_PlayerStateMgr.m_player.m_BehaviorControl;

        if (Singleton<ScreenShake_4v4>.getMe() != null && m_PlayerStateMgr.m_player != null
            && m_PlayerStateMgr.m_player.canControl())
        {
            Player_4v4 player = m_PlayerStateMgr.m_player;
            // The shake follows the current weapon: an m_SharkeSize of 5 gives strength 0.5 for
            // m_SharkTime. With no current weapon there is no shake.
            WeaponBase_4v4 weapon = player.GetComponent<BehaviorControl_4v4>().GetCurWeapon();
            if (weapon != null)
            {
                Singleton<CameraAI_4v4>.getMe().m_CameraStateMgr.ChangeState(CameraShakeState.e_Shake, attdir, 0.1f * weapon.m_SharkeSize, weapon.m_SharkTime);
            }
        }

        // Unlike the plain attack state, this calls Hot_ColdWeaponAttack with the direction.
        behaviorControl.Hot_ColdWeaponAttack(attdir);
        
        return true;
    }

    /// <summary>
    /// Accepts every transition, the same as the plain attack state.
    /// </summary>
    public override bool exit(e_play_State_type _type, object data)
    {
        // 可以被打断
        if (_type == e_play_State_type.e_AiType_beiji)
        {
            return true;
        }

        if (_type == e_play_State_type.e_AiType_dead)
        {
            return true;
        }

        return true;
    }

    public override bool loop()
    {
        PlayerAttack_4v4 playerAttack = m_PlayerStateMgr.m_player.m_PlayerAttack;
        if (playerAttack.CanAttack())
        {
            // Returns to idle once the shared cooldown has run out, as in the plain attack state.
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        }

        return true;
    }
}

/// <summary>
/// 可通用player玩家的被击状态
/// 需注意method：none
/// </summary>
class playerAi_beiji_4v4 : basePlayerState_4v4
{
    /// <summary>
    /// Seconds since the hit. Loop asks for idle after 0.1 s, but exit only allows a switch after
    /// 0.2 s.
    /// </summary>
    public float m_cd_Time;  //被击是0.1秒

    public playerAi_beiji_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_beiji;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        if (data == null)
        {
            return false;
        }
        DamageForce_4v4 df = (DamageForce_4v4)data;

        // The rigidbody is picked by the hit body part index. When none comes back, the state
        // stays current with nothing applied, since ChangeState ignores this false.
        Rigidbody body = m_PlayerStateMgr.m_player.m_PlayerRigidBodyMgr.getRigidbody(df.index);
        if (body == null)
        {
            return false;
        }
        m_cd_Time = 0;

        // Player and cold-weapon hits send the body flying; bullets do not.
        bool isFlyout = false;
        if (df.AttackObjType == E_AttackObjType.e_player || df.AttackObjType == E_AttackObjType.e_coldweapon)
        {
            isFlyout = true;
        }

        // 停止换弹
        m_PlayerStateMgr.m_player.m_BehaviorControl.StopReloadingWeaponAmmo();

        // 角色开始恶心
        m_PlayerStateMgr.m_player.m_healthHandle.PlayerEffect(body, isFlyout, df.ForceDir);

        // 被击退
        m_PlayerStateMgr.m_player.m_playerBeiji.Beiji(BeijiMode.e_1, df.AttackObjType, df.ForceDir, df.ForceSize, df.index);

        // 扣血
        if (!CommonConstants.isServer)
        {
            // Clients stop here, so only the server applies and sends damage; the Beiji call above
            // likewise does nothing on clients.
            return true;
        }
        m_PlayerStateMgr.m_player.m_healthHandle.PlayerReceiveTakeDamage_andSend(df);

        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // Death may always interrupt a hit and resets the timer; the base exit still applies its
        // same-type check.
        if (_type == e_play_State_type.e_AiType_dead)
        {
            m_cd_Time = 0;
            return base.exit(_type, data);
        }

        // Any other switch, including a fresh hit, must wait until more than 0.2 s have passed;
        // before that the new state is refused.
        if (m_cd_Time > 0.2f)
        {
            return true;
        }

        return false;
    }

    public override bool loop()
    {
        // Trace at 60 fps (about 0.0167 s a frame): the timer passes 0.1 around frame 7, idle is
        // refused each frame until the timer passes 0.2 around frame 13, and then idle is
        // accepted.
        m_cd_Time += Time.deltaTime;
        if (m_cd_Time > 0.1f)
        {
            m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        }
        return true;
    }
}

/// <summary>
/// 可通用小怪的ai
/// </summary>
public class playerAi_xiaobeiji_4v4 : basePlayerState_4v4
{
    /// <summary>
    /// Set by enter and cleared by exit. While true, further light hits are ignored and loop counts
    /// time.
    /// </summary>
    public bool m_isActive; //小怪ai是否激活
    public float m_cd_Time; //被击是0.1秒

    public playerAi_xiaobeiji_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_xiaobeiji;
    }

    /// <summary>
    /// This overload takes only data and is called directly rather than through the manager; it
    /// returns false while already active.
    /// </summary>
    public bool enter(object data)
    {
        if (m_isActive)
        {
            return false;
        }
        if (data == null)
        {
            return false;
        }
        DamageForce_4v4 df = (DamageForce_4v4)data;

        Rigidbody body = m_PlayerStateMgr.m_player.m_PlayerRigidBodyMgr.getRigidbody(df.index);
        if (body == null)
        {
            return false;
        }
        // The timer reset and activation happen only after the data and rigidbody checks pass.
        m_cd_Time = 0;
        m_isActive = true;

        // From here the steps match the hit state: flight for player or cold-weapon hits, reload
        // stop, effect, knockback and server-only damage.
        bool isFlyout = false;
        if (df.AttackObjType == E_AttackObjType.e_player || df.AttackObjType == E_AttackObjType.e_coldweapon)
        {
            isFlyout = true;
        }

        // 停止换弹
        m_PlayerStateMgr.m_player.m_BehaviorControl.StopReloadingWeaponAmmo();

        // 角色开始恶心
        m_PlayerStateMgr.m_player.m_healthHandle.PlayerEffect(body, isFlyout, df.ForceDir);

        // 被击退
        m_PlayerStateMgr.m_player.m_playerBeiji.Beiji(BeijiMode.e_1, df.AttackObjType, df.ForceDir, df.ForceSize, df.index);

        // 扣血
        if (!CommonConstants.isServer)
        {
            return true;
        }
        m_PlayerStateMgr.m_player.m_healthHandle.PlayerReceiveTakeDamage_andSend(df);

        return true;
    }

    public bool exit(object data)
    {
        m_cd_Time = 0;
        m_isActive = false;
        // Returning to idle goes through the current state's exit, so it can be refused, for
        // example by a hit state under 0.2 s or by the dead state; the flags are reset either way.
        m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        return true;
    }

    public override bool loop()
    {
        if (!m_isActive)
        {
            return true;
        }

        m_cd_Time += Time.deltaTime;
        if (m_cd_Time > 0.1f)
        {
            // The enum passed here arrives as the data object, which exit does not read; the light
            // hit ends after just over 0.1 s.
            exit(e_play_State_type.e_AiType_Idle);
        }
        return true;
    }
}

/// <summary>
/// 仅player死亡使用
/// </summary>
class playerAi_dead_4v4 : basePlayerState_4v4
{
    public playerAi_dead_4v4(PlayerStateMgr_4v4 _PlayerStateMgr)
        : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_dead;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        // Sets the death movement state, plays Death and forces hp to 0 in one step.
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.death;
        m_PlayerStateMgr.m_player.m_Movement.Death();
        m_PlayerStateMgr.m_player.setHp(0);
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // Refusing every exit makes death final for ChangeState. Only setCurState or
        // ChangeStateEx, which do not honour exit, can move past it.
        return false;
    }

    public override bool loop()
    {
        return true;
    }
}
