/// <summary>
/// 左上跳：进入时跳一次并向左推
/// </summary>
class playerAi_jump_left : basePlayerState
{
    public playerAi_jump_left(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_jump_left;
    }
    /// <summary>
    /// There are no exit or loop overrides here, so those come from basePlayerState.
    /// </summary>
    public override bool enter(e_play_State_type _type, object data)
    {
        m_PlayerStateMgr.m_player.m_Movement.m_state = State.leftUp;
        m_PlayerStateMgr.m_player.m_Movement.UP_Left();
        // Entry always succeeds, and data is never read.
        return true;
    }
}
