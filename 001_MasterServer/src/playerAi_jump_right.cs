/// <summary>
/// 右上跳：进入时跳一次并向右推
/// </summary>
class playerAi_jump_right : basePlayerState
{
    public playerAi_jump_right(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump_right;
    }
    /// <summary>
    /// There are no exit or loop overrides here, so those come from basePlayerState.
    /// </summary>
    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.rightUp;
        m_PlayerStateMgr.m_player.m_Movement.UP_Right();
        // Entry always succeeds, and the data argument is never read.
        return true;
    }
}
