/*
 * Numbers every message between player and login server. Only e_basemsg_none has an explicit
 * value, so each later member is its predecessor plus one.
 */
namespace MasterServer
{
    /// <summary>
    /// 玩家与登录服务器之间的消息类型（JSON 里 "type" 写成整数）
    /// </summary>
    public enum e_basePlayerMsg
    {
        /// <summary>
        /// Later values count up from this zero: e_yx_speedlogin is 1, e_basemsg_login is 9,
        /// e_basemsg_search is 45.
        /// </summary>
        e_basemsg_none = 0,

        // 登录 账号
        e_yx_speedlogin,
        e_loginaccmima,
        e_yx_zhuce,
        e_yanzheng,
        e_yx_wangji,
        e_yx_isbang,
        e_weixinbangding,
        e_setyuyan,
        e_basemsg_login,
        e_heart,
        e_exit,
        e_getVersion,
        e_gonggao,
        e_yueka_lingqu,
        e_yueka_getInfo,
        e_timeLimit,
        e_savaData,
        e_getdata,
        e_changeName,
        e_touxiang,
        e_bug,
        e_duihuanmacheck,
        e_androidpay,
        e_iospay,

        // 金币 体力
        e_basemsg_addgold,
        e_basemsg_deletegold,
        e_basemsg_addtili,
        e_basemsg_deletetili,
        e_basemsg_gettili,
        e_basemsg_limitTili,

        // 武器 道具
        e_basemsg_LimitWeapon,
        e_basemsg_duihuanWeapon,
        e_basemsg_additem,
        e_basemsg_readitem,
        e_basemsg_removeitem,
        e_basemsg_updateitem,
        e_basemsg_updateWeapon,

        // 好友 黑名单
        e_basemsg_update,
        e_basemsg_add,
        e_basemsg_agree,
        e_basemsg_delete,
        e_basemsg_addBlack,
        e_basemsg_removeBlack,
        e_basemsg_follow,
        e_basemsg_search,
        e_basemsg_invitefight,
        e_basemsg_underline,
        e_basemsg_chat,

        // 邀请奖励
        e_basemsg_inviteplayer,
        e_basemsg_awardplayer,
        e_basemsg_inviteOfinfo,
        e_basemsg_inviteOfgetAward,
        e_basemsg_isinvite,

        // 大乱斗房间
        e_getroomlist,
        e_refashroomlist,
        e_pipei,
        e_createRoom,
        e_findRoom,
        e_qiehuanRoom,
        e_outRoom,
        e_isInRoom,

        // 4v4 房间
        e_4v4playexit,
        /// <summary>
        /// The 4v4 block runs from 62 here to 80 at e_4v4getscore; e_4v4createroom, for example, is
        /// 67.
        /// </summary>
        e_4v4tryagain,
        e_4v4dissolveroom,
        e_4v4joinfriend,
        e_4v4getroomlist,
        e_4v4createroom,
        e_4v4enterroom,
        e_4v4searchroom,
        e_4v4pipei,
        e_4v4outwaiting,
        e_4v4roominfo,
        e_4v4readgo,
        e_4v4startgame,
        e_4v4roomchat,
        e_4v4tiren,
        e_4v4changeower,
        e_4v4changesecret,
        e_4v4destroyroom,
        /// <summary>
        /// The values are positional and go out as integers. Inserting, removing or reordering any
        /// member shifts every later number away from what the server expects, so new types belong
        /// after this one.
        /// </summary>
        e_4v4getscore,
    }
}
