/*
 * Drives a player's movement through a table of state objects keyed by e_play_State_type.
 * PlayerStateMgr registers every state at construction and starts in idle. ChangeState lets the
 * old state veto through exit, makes the new state current and calls its enter, and reports the
 * new type to the server only when the client is logged in and the player is the local one. Each
 * loop runs the current state's loop and then loopAllTime on every registered state. The sheji and
 * xiaobeiji handlers sit outside the table and are ticked separately.
 */
using UnityEngine;


/// <summary>
/// 角色动作（小步枪的动画动作定义在movement脚本里）
/// </summary>
public enum e_play_State_type
{
    e_AiType_state_run_left,
    e_AiType_state_run_right,
    e_AiType_none,
    e_AiType_att,//攻击
    e_AiType_coldWeaponAtt,//攻击
    e_AiType_dead,
    e_AiType_Idle,
    e_AiType_jump,
    e_AiType_sheji,//被击
    e_AiType_xiaobeiji,//小被击
    e_AiType_walk_left,
    e_AiType_walk_right,
    e_AiType_run_left,
    e_AiType_run_right,
    e_AiType_xiadun,
    e_AiType_xiadun_left,
    e_AiType_xiadun_right,
    e_AiType_jump_left,
    e_AiType_jump_right,
    e_AiType_beiji,//被击（硬直）
    e_Ai_Type_End,
}


/// <summary>
/// m_type must be set in the subclass constructor, because addState keys the table by it; until
/// then it holds the enum's first member, e_AiType_state_run_left. By default enter and loop do
/// nothing and return true.
/// </summary>
public class basePlayerState
{
    public e_play_State_type m_type;
    public PlayerStateMgr m_PlayerStateMgr;
    public basePlayerState(PlayerStateMgr _PlayerStateMgr)
    {
        m_PlayerStateMgr = _PlayerStateMgr;
    }
    public virtual bool enter(e_play_State_type _type, object data)
    {
        return true;
    }
    /// <summary>
    /// Vetoes a change to the state's own type, so asking to go from idle to idle returns false,
    /// leaves the state as it is and sends nothing; any other target type is allowed.
    /// </summary>
    public virtual bool exit(e_play_State_type _type, object data)
    {
        if (m_type == _type)
        {
            return false;
        }
        return true;
    }
    public virtual bool loop()
    {
        return true;
    }

    /// <summary>
    /// Called on every manager tick for every registered state, current or not, after the current
    /// state's loop.
    /// </summary>
    public virtual bool loopAllTime()
    {
        return true;
    }
}

/// <summary>
/// m_pCurrentState stays null until setCurState, ChangeState or ChangeStateEx succeeds for a
/// registered type.
/// </summary>
public class basePlayerStateMgr
{
    public basePlayerState m_pCurrentState;//当前状态
    public gameMap<e_play_State_type, basePlayerState> m_baseStateMap = new gameMap<e_play_State_type, basePlayerState>();//状态库
    public basePlayerStateMgr()
    {
    }

    //添加状态
    public void addState(basePlayerState s)
    {
        // A state added under a type already in the table replaces the earlier one, so the last
        // addState for a type wins.
        m_baseStateMap.AddOrReplace(s.m_type, s);
    }
    //获取状态
    public basePlayerState getState(e_play_State_type t)
    {
        basePlayerState value;
        // Callers treat a null result as a type that was never registered and refuse the switch.
        m_baseStateMap.TryGetValue(t, out value);
        return value;
    }
    //获取_当前状态
    public basePlayerState getCurState()
    {
        return m_pCurrentState;
    }
    //获取当前状态状态类型
    public e_play_State_type getCurStateType()
    {
        // Throws NullReferenceException if no state has been made current yet; PlayerStateMgr
        // enters idle in its constructor, so after construction a current state exists.
        return m_pCurrentState.m_type;
    }
    public e_play_State_type getCurStateType_beiji()
    {
        return m_pCurrentState.m_type;
    }
    //设当前状态
    public bool setCurState(e_play_State_type _type, object data = null)
    {
        // Switches without asking the current state to exit and without reporting to the server.
        // enter runs before the assignment, so during enter the manager still returns the previous
        // state as current, and enter's result is ignored.
        basePlayerState state = getState(_type);
        if (state == null)
        {
            return false;
        }
        state.enter(_type, data);
        m_pCurrentState = state;
        return true;
    }

    //切换状态
    public bool ChangeState(e_play_State_type _type, object data = null)
    {
        basePlayerState state = getState(_type);
        if (state == null)
        {
            return false;
        }
        // The old state's exit runs first and can veto the change; on a veto nothing changes and
        // no message is sent.
        if (m_pCurrentState != null)
        {
            bool state1 = m_pCurrentState.exit(_type, data);
            if (state1 == false)
            {
                return false;
            }
        }
        // The new state becomes current before its enter runs, the reverse of setCurState, so
        // anything reached from enter sees the new state as current.
        m_pCurrentState = state;
        state.enter(_type, data);

        // Only a logged-in client reports, and the next check limits it to its own player, so
        // changes to other players' characters are applied locally but not sent.
        if (clientMsgLogin.getMe().m_islogin_pclient == false)
        {
            return true;
        }

        if (PlayerMgr.getMySelfPlayId() != m_pCurrentState.m_PlayerStateMgr.m_player.m_playid)
        {
            return true;
        }
        //发送角色状态改变消息到服务器，由服务器广播到其他客户端
        pClientMsgChangeState.getMe().SendState(m_pCurrentState.m_PlayerStateMgr.m_player.m_playid, _type);
        return true;
    }

    public bool ChangeStateEx(e_play_State_type _type, object data = null)
    {
        // Like ChangeState, but the old state's exit result is ignored, enter runs before the
        // switch, and nothing is sent. A change to the current type therefore goes through:
        // ChangeStateEx(e_AiType_jump) while jumping calls Jump again.
        basePlayerState state = getState(_type);
        if (state == null)
        {
            return false;
        }
        if (m_pCurrentState != null)
        {
            bool state1 = m_pCurrentState.exit(_type, data);
        }
        state.enter(_type, data);
        m_pCurrentState = state;
        return true;
    }

    public virtual void loop()
    {
        // The current state's loop runs first, then loopAllTime runs on every registered state by
        // index, so the current state receives both calls in the same tick.
        if (m_pCurrentState != null)
        {
            m_pCurrentState.loop();
        }
        for (int i = 0; i < m_baseStateMap.Count; i++)
        {
            basePlayerState state = m_baseStateMap.getDataByIndex(i);
            state.loopAllTime();
        }
    }
}

/// <summary>
/// Binds the state table to one player; each state reaches the player and its m_Movement through
/// m_PlayerStateMgr.m_player.
/// </summary>
public class PlayerStateMgr : basePlayerStateMgr
{
    public player m_player;	//player.cs脚本

    /// <summary>
    /// These two handlers are not in the state table, so ChangeState cannot select them and the
    /// base loop never reaches them; the loop and Update overrides below tick them.
    /// </summary>
    public playerAi_xiaobeiji m_playerAi_xiaobeiji;	//小被击状态脚本
    public playerAi_sheji m_playerAi_sheji;				//被击状态脚本

    public PlayerStateMgr(player player)
    {
        // m_player must be set before init, because entering idle writes to m_player.m_Movement
        // and ChangeState reads m_player.m_playid.
        m_player = player;
        init();
    }
	
    public void init()
    {
        //状态的初始化
        addState(new playerAi_idle(this));      //空闲状态脚本
        addState(new playerAi_run_right(this));	//向右移动状态脚本
        addState(new playerAi_run_left(this));  //向左移动状态脚本
        addState(new playerAi_walk_right(this));//向右行走
        addState(new playerAi_walk_left(this)); //向左行走
        addState(new playerAi_xiadun_left(this));
        addState(new playerAi_xiadun_right(this));
        addState(new playerAi_xiadun(this));
        addState(new playerAi_jump(this));      //跳跃状态脚本
        addState(new playerAi_jump_left(this));
        addState(new playerAi_jump_right(this));
        addState(new playerAi_att(this));			//射击状态脚本
        addState(new playerAi_ColdWeaponAtt(this));			//冷兵器攻击状态脚本
        addState(new playerAi_beiji(this));     //被击状态脚本
        addState(new playerAi_dead(this));		//死亡状态脚本

        m_playerAi_sheji = new playerAi_sheji(this);//创建对象
        m_playerAi_xiaobeiji = new playerAi_xiaobeiji(this);//创建对象
        // Every state must be registered before this call, because ChangeState refuses a type
        // missing from the table; with no current state yet, no exit check runs and idle becomes
        // current.
        ChangeState(e_play_State_type.e_AiType_Idle);//切换到空闲状态
    }

    //播放播放状态
    public override void loop()
    {
        // xiaobeiji ticks after the table's states within each loop call, while sheji ticks only
        // when Update is called, so each follows its own caller's rate.
        base.loop();
        m_playerAi_xiaobeiji.loop();
    }
    public void Update()
    {
        m_playerAi_sheji.loop();
    }
}

/// <summary>
/// Idle only resets the movement state on entry, and its loop does nothing each tick.
/// </summary>
class playerAi_idle : basePlayerState
{
    public playerAi_idle(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_Idle;
    }
    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.none;   //动作会回到原始状态(说人话：播放原本动作)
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
/// Entry sets the movement state to back, and every manager loop then calls MoveLeft, so the move
/// repeats each tick until another state takes over.
/// </summary>
class playerAi_run_left : basePlayerState
{
    public playerAi_run_left(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
        return base.exit(_type, data);
    }
    public override bool loop()
    {
        m_PlayerStateMgr.m_player.m_Movement.MoveLeft();
        return true;
    }
}
/// <summary>
/// Mirror of run_left: entry sets forward, and each loop calls MoveRight.
/// </summary>
class playerAi_run_right : basePlayerState
{
    public playerAi_run_right(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
        m_PlayerStateMgr.m_player.m_Movement.MoveRight();
        return true;
    }
}

/// <summary>
/// Entry sets R_walk, and each loop calls WalkRight until the state changes.
/// </summary>
class playerAi_walk_right : basePlayerState
{
    public playerAi_walk_right(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
        m_PlayerStateMgr.m_player.m_Movement.WalkRight();
        return true;
    }
}

/// <summary>
/// Entry sets L_walk, and each loop calls WalkLeft until the state changes.
/// </summary>
class playerAi_walk_left : basePlayerState
{
    public playerAi_walk_left(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
/// Entry sets L_down, and each loop calls Down_Left until the state changes.
/// </summary>
class playerAi_xiadun_left : basePlayerState
{
    public playerAi_xiadun_left(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
        m_PlayerStateMgr.m_player.m_Movement.Down_Left();
        return true;
    }
}
/// <summary>
/// Entry sets R_down, and each loop calls Down_Right until the state changes.
/// </summary>
class playerAi_xiadun_right : basePlayerState
{
    public playerAi_xiadun_right(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
/// Entry sets down, and each loop calls Down until the state changes.
/// </summary>
class playerAi_xiadun : basePlayerState
{
    public playerAi_xiadun(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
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
/// Jump is called once on entry and loop does nothing, so there is one jump per entry. A repeated
/// ChangeState to jump while already jumping is vetoed by the base exit and does not jump again.
/// </summary>
class playerAi_jump : basePlayerState
{
    public playerAi_jump(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump;
    }
    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.up;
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
