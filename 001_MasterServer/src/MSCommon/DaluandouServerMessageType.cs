/*
 * Int16 message ids written ahead of every message, so the numeric value of each member is what
 * both ends must agree on; names only matter inside the code.
 */
namespace MSCommon
{
    /// <summary>
    /// 大乱斗房间服务器协议的消息类型（Int16 写在每个 Lidgren 消息前）
    /// 主服务器消息与客户端消息共用一个 socket，数值不能重复；group 包头 999，ping 1021，中转登录 -10001
    /// </summary>
    public enum DaluandouServerMessageType : short
    {
        none = 0,

        // 主服务器（masterMsgMgr 先处理）
        masterserver_connect = 1,
        masterserver_disconnect = 2,
        masterserver_exit = 3,
        masterserver_heart = 4,
        login_masterserver = 5,

        // 房间服务器 <-> 客户端
        client_logic_server_connect = 100,
        /// <summary>
        /// Members from here on take implicit values counting up from 100, ending with
        /// client_logic_creatboom at 156. Inserting or reordering one shifts every later id away
        /// from what peers built with the old order expect; adding at the end keeps existing ids.
        /// </summary>
        client_logic_server_disconnect,
        client_logic_server_login,
        client_logic_server_createobj,
        client_logic_server_PlayerPosRotition,
        client_logic_playTalk,
        client_logic_server_heartJump,
        client_logic_server_ChangeMap,
        client_logic_server_InitMap,
        client_logic_CreatePlayer,
        client_logic_server_getMapInfo,
        client_logic_PlayerAttack,
        client_logic_IsServer,
        client_logic_WeaponDropped,
        client_logic_ResetPlayerPos,
        client_logic_PlayerAddForce,
        client_logic_PlayerExit,
        ping_PServer,
        client_logic_WeaponDropFromPlayerHand,
        client_logic_PlayerHP,
        client_logic_huangguan,
        client_logic_WeaponWasPickedUp,
        client_logic_server_gameover,
        client_logic_PlayerDeath,
        client_logic_ObjDestroy,
        client_logic_ChangeState,
        client_logic_SetSnakeTarget,
        client_logic_WeaponThrown,
        client_logic_CreateBullet,
        client_logic_CreateDestroyBulletEffect,
        client_logic_ObjectState,
        client_logic_ObjectUpdate,
        client_logic_server_BossRobot,
        client_logic_server_BossPlane,
        client_logic_server_BossShark,
        client_logic_server_BossSnowMan,
        client_logic_server_BossLavaTortoise,
        client_logic_server_ResetObject,
        client_logic_updataLevel,
        client_logic_AddGoldExp,
        client_logic_changemapover,
        client_logic_sendguaji,
        client_logic_playeruseItem,
        client_logic_voicestate,
        client_logic_ResetStandbytime,
        client_logic_ReleaseSkill,
        client_logic_CreateAllSpark,
        client_logic_DestroyAllSpark,
        client_logic_SendEmoji,
        client_logic_createAutoMap,
        client_logic_spacebaseAim,
        client_logic_FlySwordSync,
        client_logic_FlyMechaSync,
        client_logic_FlyMechaAttack,
        client_logic_FlyMechadead,
        client_logic_MapGezi,
        client_logic_creatboom,

        // 打包消息：包头 999，内含多条 Write_group 消息
        group = 999,

        // 无连接 ping：请求和回复同为 1021（p2pPing 只认 RequestPing）
        RequestPing = 1021,
        /// <summary>
        /// ResponsePing is an alias with the same value, so a switch can carry only one of the two
        /// as a case label, and ToString on 1021 may print either name.
        /// </summary>
        ResponsePing = RequestPing,

        // 中转服务器登录（clientMsgLoginZZ）
        client_logic_loginzz = -10001,
    }
}
