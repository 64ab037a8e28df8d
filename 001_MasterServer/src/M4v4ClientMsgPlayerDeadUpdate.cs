/*
 * Applies a kill report from the server. handle reads eight Int32 fields in a fixed order: both
 * team scores, the killer's id, kill count and EvenSkill value, the weapon type, then the dead
 * player's id and death count. It resolves both names and teams from the room and adds a kill tip.
 * It stores the scores on the scene's M4v4Mgr and in the fight room UI. When an id matches the
 * local player, it updates that player's own kill or death counter. Finally it shows the killer's
 * EvenSkill.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class M4v4ClientMsgPlayerDeadUpdate : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerDeadUpdate Instance;



    public M4v4ClientMsgPlayerDeadUpdate()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerDeadUpdate;
    }

    public static new M4v4ClientMsgPlayerDeadUpdate getMe()
    {
        if (Instance == null)
        {
            Instance = new M4v4ClientMsgPlayerDeadUpdate();
        }
        return Instance;
    }

    public override void shutdown()
    {
        Instance = null;
    }


    public override void handle(NetIncomingMessage msg)
    {
        int uRedTeamScore = msg.ReadInt32();
        int uBlueTeamScore = msg.ReadInt32();
        int killid = msg.ReadInt32();
        int killcount = msg.ReadInt32();
        int EvenSkill = msg.ReadInt32();
        E_WeaponType weaponType = (E_WeaponType)msg.ReadInt32();
        int deathid = msg.ReadInt32();
        int deathcount = msg.ReadInt32();


        string strKileName = string.Empty;
        string strdethName = string.Empty;

        Player_4v4 Deth = p4v4ClientRoomMgr.getMe().getPlayer(deathid);
        if (Deth)
        {
            strdethName = Deth.m_name;
        }



        // ETeam.红队 is the fallback team when the killer or the dead player is not in the room.
        ETeam KillTeam = ETeam.红队;
        Player_4v4 Killer = p4v4ClientRoomMgr.getMe().getPlayer(killid);
        if (Killer)
        {
            strKileName = Killer.m_name;
            KillTeam = Killer.m_team;
        }
        else
        {
            // An id of -2 with no matching player gets a fixed label string as the killer name;
            // any other unknown id leaves the name empty.
            if(killid == -2)
            {
                strKileName = "场景元素";
            }
            
        }
        TipMgr4v4.getMe().add(strKileName, KillTeam, strdethName, Deth ? Deth.m_team : ETeam.红队, weaponType);


        SingletonCurScene<M4v4Mgr>.getMe().m_RedTeamScore = uRedTeamScore;
        SingletonCurScene<M4v4Mgr>.getMe().m_BlueTeamScore = uBlueTeamScore;



        ui_4v4fightRoom.getMe().SetRedjishaui(uRedTeamScore);
        ui_4v4fightRoom.getMe().SetBulejishaui(uBlueTeamScore);
        if (deathid == Account.getMe().getPlayId())
        {
            ui_4v4fightRoom.getMe().updatesiwang_self(deathcount);
        }

        // The two checks run independently, so if the local player is both killer and dead, both
        // counters update.
        if (killid == Account.getMe().getPlayId())
        {
            ui_4v4fightRoom.getMe().updatejisha_self(killcount);
        }


        if (!Killer)
        {
            return;
        }
        CharactorNameShow_4v4 CharactorNameShow = Killer.GetComponent<CharactorNameShow_4v4>();
        if (CharactorNameShow)
        {
            CharactorNameShow.showEvenSkill(EvenSkill);
            // An EvenSkill of 1 only updates the name tag; 2 or more also fills the shared event
            // tip, e.g. EvenSkill 3 calls Setstring(3, killer name).
            if (EvenSkill >= 2)
            {
                GameObject obj = Singleton<UIManager>.getMe().Get4v4Eventip();
                ui_4v4Evenskill evenskill = obj.GetComponent<ui_4v4Evenskill>();
                evenskill.Setstring(EvenSkill, strKileName);
            }
        }
    }

}
