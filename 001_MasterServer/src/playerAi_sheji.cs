/// <summary>
/// 射击：不在状态表里，PlayerStateMgr.Update 每帧调用 loop；射击本身由 BehaviorControl 的武器完成，这里没有要做的
/// </summary>
public class playerAi_sheji : basePlayerState
{
    public playerAi_sheji(PlayerStateMgr _PlayerStateMgr) : base(_PlayerStateMgr)
    {
        m_type = e_play_State_type.e_AiType_sheji;
    }
}
