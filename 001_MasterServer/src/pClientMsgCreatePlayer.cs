/*
 * Creates the players of a room. Send is an empty request. handle reads a count followed by one
 * record per player, and creates each player through pClientRoomMgr at its birth position with its
 * prop applied. Players who joined midway are moved far off and set dead. Afterwards the room
 * icons are refreshed, and on a client a weapon already held by the local player is announced
 * again through pClientMsgPlayerPickUpWeapon.
 */
using UnityEngine;


class pClientMsgCreatePlayer : basePClientMsg
{
    static pClientMsgCreatePlayer g_msglogin;
    public pClientMsgCreatePlayer()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_CreatePlayer;
    }

    public static pClientMsgCreatePlayer getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgCreatePlayer();
        }
        return g_msglogin;
    }

    public void Send()
    {
        Lidgren.Network.NetOutgoingMessage msg = createOutMessage();
        // Only the type is sent, because the request has no payload.
        msg.Write((short)this.m_e_type);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        // Each record holds id, level, name, touxiang, pifu, the midway flag, x, y, z and the
        // prop, in that order. A count of 0 or less creates nobody.
        int len = msg.ReadInt32();
        for (int i = 0; i < len; i++)
        {
            int playid = msg.ReadInt32();
            int level = msg.ReadInt32();
            string name = msg.ReadString();
            string touxiang = msg.ReadString();
            string pifu = msg.ReadString();
            bool bComing_half = msg.ReadBoolean();
            float x = msg.ReadFloat();
            float y = msg.ReadFloat();
            float z = msg.ReadFloat();
            PropType _type = (PropType)msg.ReadInt32();
            Vector3 birth_pos = new Vector3(x, y, z);

            // Arguments follow CreatePlayer's parameter order, with pifu before name, which
            // differs from the read order.
            CreatePlayer(birth_pos, playid, level, pifu, name, touxiang, bComing_half, _type);
        }

        if (ui_fightRoom.getMe())
        {
            ui_fightRoom.getMe().m_roomUIMgr.InitPlayerIcons();
        }

        // The server stops after creation, so the weapon resync below runs on clients only.
        if (CommonConstants.isServer)
        {
            return;
        }

        //切换地图，延时创建(在客户端创建角色后向服务器同步武器)
        player _player = Singleton<pClientRoomMgr>.getMe().getMySelf();
        if (!_player)
        {
            return;
        }
        if (_player.m_BehaviorControl == null)
        {
            return;
        }
        // Only a held weapon is announced, using its uuid and the local player id.
        if (_player.m_BehaviorControl.m_HasWeapon)
        {
            int _playid = _player.m_playid;
            long _weaponUUid = _player.m_BehaviorControl.m_weapon.m_uuid;
            pClientMsgPlayerPickUpWeapon.getMe().SendPickUpWeaponToPServer(_weaponUUid, _playid);
        }
    }

    public void CreatePlayer(Vector3 birth_pos, int playid, int level, string pifu, string name, string touxiang, bool _bComing_half, PropType _type)
    {
        // Duplicate ids are ignored, so a record for an existing player changes nothing.
        player _oldplayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playid);
        if (_oldplayer != null)
        {
            return;
        }
        
         player _player= Singleton<pClientRoomMgr>.getMe().CreatePlayer(playid, level, pifu, name, touxiang, _bComing_half);
        if (!_player)
        {
            return;
        }
        // Every new player starts idle, is placed at its birth position and is enabled.
        _player.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_Idle);
        if (_player)
        {
            _player.m_PlayerSetPositon.SetPositon(birth_pos);
            _player.m_PlayerDisable.EnablePlayer();
        }

        UseProp(_player, _type);

        // A midway joiner is moved to (3000, 2000, 0) and set dead, which replaces the birth
        // position set above, and a join tip is shown.
        if (_bComing_half)
        {
            _player.m_PlayerSetPositon.SetPositon(new Vector3(3000, 2000, 0));
            _player.m_healthHandle.ChangeDeath();
            ui_tip.create("Player " + name + " Join！");
        }

        // This runs after each player created here. Skipped duplicates and failed creations return
        // before reaching it.
        Singleton<NetWorkplayerManager>.getMe().SetHuangguan();
    }

    //播放道具
    private void UseProp(player _player,PropType _type)
    {
        // None and any unlisted value leave the player unchanged. Big and Small go through
        // PlayerRigibodyPara, and FlyMecha calls RideFeidie on the player's mounts.
        switch (_type)
        {
            case PropType.None:
                break;
            case PropType.Big:
                PlayerRigibodyPara.getMe().Big(_player);
                break;
            case PropType.Small:
                PlayerRigibodyPara.getMe().Small(_player);
                break;
            case PropType.FlyMecha:
                _player.m_PlayerMounts.RideFeidie();
                break;
            default:
                break;
        }
    }

}
