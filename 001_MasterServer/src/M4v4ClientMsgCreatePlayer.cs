/*
 * Creates 4v4 players from a server roster and equips them. Send asks for the roster, and handle
 * may first reset the client room. For each listed player, handle calls CreatePlayer, which spawns
 * unknown players at their team's birth position, and PickUpWeapon, which clones weapon templates
 * from WeaponMgr_4v4 into the player's backpack. On a non-server build, handle then reports the
 * local player's held weapon through M4v4ClientMsgPickUpWeaponRealTime.
 */
using UnityEngine;
using Lidgren.Network;

internal class M4v4ClientMsgCreatePlayer : base4v4ClientMsg
{
    static M4v4ClientMsgCreatePlayer g_msglogin = null;
    public M4v4ClientMsgCreatePlayer()
    {
        m_e_type = MSCommon.Mode4v4ServerMessageType.client_logic_CreatePlayer;
    }
    public static M4v4ClientMsgCreatePlayer getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgCreatePlayer();
            return g_msglogin;
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }
    public void Send()
    {
        logMgr.log("创建玩家");
        NetOutgoingMessage reqmsg = createOutMessage();
        reqmsg.Write((short)(int)m_e_type);

        p4v4ClientMsgMgr.getMe().Writtenpackage(reqmsg);
    }
    public override void handle(NetIncomingMessage msg)
    {
        // A first byte of 1 shuts the room manager down, with false, before any roster entry is
        // applied.
        int isreset = msg.ReadByte();
        if (isreset==1)
        {
            p4v4ClientRoomMgr.getMe().shutdown(false);
        }
        int num = msg.ReadByte();
        for (int i = 0; i < num; ++i)
        {
            int playid = msg.ReadInt32();
            int level = msg.ReadInt32();//playerlevel
            string name = msg.ReadString();
            string touxiang = msg.ReadString();
            string pifu = msg.ReadString();
            E_WeaponType firstWeapon = (E_WeaponType)msg.ReadInt32();
            E_WeaponType secondWeapon = (E_WeaponType)msg.ReadInt32();
            E_WeaponType RewardWeapon = (E_WeaponType)msg.ReadInt32();
            ETeam eteam = (ETeam)msg.ReadByte();
            // CreatePlayer returns false when the id is already in the room. Only such existing
            // players get their primary and secondary weapons picked up here; newly created ones
            // do not.
            bool iscreateNow = CreatePlayer(playid, level, name, touxiang, pifu, eteam);
            if (iscreateNow == false)
            {
                PickUpWeapon(firstWeapon, playid);
                PickUpWeapon(secondWeapon, playid);
            }
            // The reward weapon is added for every listed player, new or existing, whenever its
            // value is not 0.
            if (RewardWeapon != 0)
            {
                PickUpWeapon(RewardWeapon, playid);
            }

            // This runs once per roster entry, so one message can send the local player's weapon
            // id several times.
            if (!CommonConstants.isServer)
            {
                Player_4v4 player = p4v4ClientRoomMgr.getMe().getMySelf();
                if (!player)
                {
                    continue;
                }
                if (player.m_BehaviorControl==null)
                {
                    continue;
                }
                if (player.m_BehaviorControl.m_HasWeapon)
                {
                    int playerid = player.m_playid;
                    int itemid = player.m_BehaviorControl.m_weapon.m_uuid;
                    M4v4ClientMsgPickUpWeaponRealTime.getMe().SendPickUpWeaponToPServer(itemid, playerid);
                }
            }

        }
    }

    public bool CreatePlayer(int playid, int level, string name, string touxiang, string pifu, ETeam eTeam)
    {
        Player_4v4 _player = p4v4ClientRoomMgr.getMe().getPlayer(playid);
        if (_player!=null)
        {
            return false;
        }
        Vector3 birthpos = M4v4Mgr.getMe().GetBirthPos(eTeam);
        _player = p4v4ClientRoomMgr.getMe().CreatePlayer(playid, level, name, touxiang, pifu, eTeam,birthpos);
        _player.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_Idle);
        // The birth position is applied again through a TimerMgr timer created with 0.5 and 1,
        // after the player's state has been set to idle.
        Singleton<TimerMgr>.getMe().CreateTimer(
            delegate() 
            {
                _player.m_PlayerSetPositon.SetPositon(birthpos);//设置出生位置
                
            }, 0.5f, 1);
        
        // Only the local player's team is stored in M4v4Mgr.
        if (_player.m_playid == Account.getMe().getPlayId())//自己
        {
            M4v4Mgr.getMe().SetTeam(_player.m_team);
        }
        return true;
    }
    public void PickUpWeapon(E_WeaponType e_WeaponType, int playerid)
    {
        
        WeaponBase_4v4 wp = WeaponMgr_4v4.getMe().FindWeaponByType(e_WeaponType);
        if (wp ==null)
        {
            return;
        }
        Player_4v4 _player = p4v4ClientRoomMgr.getMe().getPlayer(playerid);
        if (!_player)
        {
            return;
        }
        ItemBackpack_4v4 _ItemBackpack = _player.GetComponent<ItemBackpack_4v4>();
        if (_ItemBackpack==null)
        {
            return;
        }
        // Each pickup instantiates a fresh copy of the template, so the template held by
        // WeaponMgr_4v4 is never handed to a backpack itself.
        WeaponBase_4v4 go = (WeaponBase_4v4)GameObject.Instantiate(wp);
        _ItemBackpack.PickUpWeapon(go);
        
    }
}
