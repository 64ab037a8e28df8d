/// <summary>
/// 死亡：进入时血量清零、身体交给物理；不能再离开
/// </summary>
class playerAi_dead : basePlayerState
{
    public playerAi_dead(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_dead;
    }

    public override bool enter(e_play_State_type _type, object data)
    {
        player _player = m_PlayerStateMgr.m_player;
        // The movement state is set before Death() is called.
        _player.m_Movement.m_state = State.death;
        _player.m_Movement.Death();
        // HP is forced to 0 even if the damage left some.
        _player.setHp(0);
        return true;
    }

    public override bool exit(e_play_State_type _type, object data)
    {
        // Every exit is refused, so the player stays dead whatever state is requested.
        return false;
    }
}
