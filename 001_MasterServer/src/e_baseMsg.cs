/// <summary>
/// 房间服务器（大乱斗 websocketMgr 与 4v4 _4v4LSWebsocketMgr）与登录服务器之间的消息类型（JSON 里 "type" 写成整数）
/// </summary>
public enum e_baseMsg
{
    e_basemsg_none = 0,
    e_basemsg_GetServerID,
    e_basemsg_login,
    e_basemsg_heart,
    e_basemsg_regRoom,
    e_basemsg_unRegroom,
    e_basemsg_updataRoom,
    e_basemsg_maxplaysize,
    e_basemsg_AddPlayer,
    e_basemsg_playexitRoom,
    e_basemsg_updataPlay,
    e_basemsg_FightReward,
    e_basemsg_connectRoom,

    // 4v4
    e_4v4resultAward,
    e_4v4SaveGold,
    e_4v4SaveScore,
    e_4v4diaoxian,
}
