/*
 * Int16 message ids for the 4v4 room servers. none is -1 because 0 is taken by the packed-message
 * header, game messages run 1 to 36 in declaration order, and the relay login is -10001.
 */
namespace MSCommon
{
    /// <summary>
    /// 4v4 房间服务器协议的消息类型（Int16）
    /// 包头：服务器写 0，客户端写 BaoDuanMessages，服务器认 massageGroup，客户端认 BaoDuanMessages，所以三者同为 0；
    /// 0 也不能和 DaluandouServerMessageType 的主服务器消息（1..5）重复，因为同一个 socket 先交给 masterSocketMgr
    /// </summary>
    public enum Mode4v4ServerMessageType : short
    {
        none = -1,

        // 打包消息包头
        massageGroup = 0,
        /// <summary>
        /// An alias of massageGroup, not a new value; numbering restarts from the explicit 1 below,
        /// so login is 1 and ResetSyncObject is 36.
        /// </summary>
        BaoDuanMessages = 0,

        client_logic_login = 1,
        client_logic_heart,
        client_logic_CreatePlayer,
        client_logic_ChangeState,
        client_logic_PlayerPosRotition,
        client_logic_playTalk,
        client_logic_CreateDestroyBulletEffect,
        client_logic_ObjDestroy,
        client_logic_ObjectUpdate,
        Change4v4MapOk,
        initscene,
        PlayerChangeWeapon,
        CreateWeaponModel,
        PickUpWeapon,
        PickUpWeaponRealTime,
        PlayerAttack,
        PlayerDeath,
        PlayerHP,
        PlayerSyncAim,
        PlayerExit,
        PlayerAddForce,
        PlayerResurgence,
        GameTimeCount,
        PlayerDeadUpdate,
        PlayerCurGoldUpdate,
        GameOver,
        GameStart,
        SetInitialWeapon,
        SetTeam,
        ExitPiPei,
        ReleaseSkill,
        CreateAllSpark,
        DestroyAllSpark,
        SendEmoji,
        DropWeapon,
        ResetSyncObject,

        // 中转服务器登录，与大乱斗的中转登录同值
        client_logic_loginzz = -10001,
    }
}
