/*
 * Sends and applies player attacks of three kinds, chosen by a Fight byte. Each send method writes
 * the type, the local player's id from Account, the Fight value and only the x and y of a
 * direction; the gun variant adds a bullet list. handle reads the id and returns at once if that
 * player is absent, then rebuilds the direction with z set to 0. It then switches on the Fight
 * value: EMPTY and SWORD move the player's state machine into an attack state with that direction.
 * GUN rebuilds the bullets and passes them to the player's current gun. getMe and shutdown manage
 * one shared instance.
 */
using UnityEngine;
using System;
using Lidgren.Network;
using MSCommon;
using System.Collections.Generic;

class M4v4ClientMsgPlayerAttack : base4v4ClientMsg
{
    static M4v4ClientMsgPlayerAttack g_msglogin;


    public M4v4ClientMsgPlayerAttack()
    {
        m_e_type = Mode4v4ServerMessageType.PlayerAttack;
    }

    public static new M4v4ClientMsgPlayerAttack getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new M4v4ClientMsgPlayerAttack();
        }
        return g_msglogin;
    }

    public override void shutdown()
    {
        g_msglogin = null;
    }

    /// <summary>
    /// Same layout as SendColdWeaponAttack; only the Fight byte differs.
    /// </summary>
    public void SendEMPTYAttack(Vector3 dir)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write((byte)Fight.EMPTY);
        msg.Write(dir.x);
        msg.Write(dir.y);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendColdWeaponAttack(Vector3 dir)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write((byte)Fight.SWORD);
        msg.Write(dir.x);
        msg.Write(dir.y);
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendHotWeaponAttack(Vector3 vec, List<BulletInfo> BulletInfoList)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((Int16)m_e_type);
        msg.Write(Account.getMe().getPlayId());
        msg.Write((byte)Fight.GUN);
        msg.Write(vec.x);
        msg.Write(vec.y);
        // The count goes on the wire as one byte, so the reader's loop matches the entries written
        // only while the list holds at most 255 bullets; for example, 256 bullets would be read
        // back as a count of 0.
        msg.Write((byte)BulletInfoList.Count);
        for (int i = 0; i < BulletInfoList.Count; i++)
        {
            BulletInfo obg = BulletInfoList[i];
            msg.Write(obg.Missileposition.x);
            msg.Write(obg.Missileposition.y);
            msg.Write(obg.Missilerotate.x);
            msg.Write(obg.Missilerotate.y);
            msg.Write(obg.Missilerotate.z);
            msg.Write(obg.Missilerotate.w);
            msg.Write(obg.Direction.x);
            msg.Write(obg.Direction.y);
            // Each bullet gets a new id from CreateUUID at send time, cast to int, which the
            // receiver stores in BulletInfo.uuid.
            msg.Write((int)CreateUUID.CreateID());
        }
        p4v4ClientMsgMgr.getMe().Writtenpackage(msg);
    }


    public override void handle(NetIncomingMessage msg)
    {
        int ptoid = msg.ReadInt32();
        Player_4v4 player = p4v4ClientRoomMgr.getMe().getPlayer(ptoid);
        if (!player)
        {
            return;
        }
        // A Fight value other than EMPTY, SWORD or GUN matches no case, so the message has no
        // effect.
        Fight mActiveType = (Fight)msg.ReadByte();
        Vector3 vec;
        vec.x = msg.ReadFloat();
        vec.y = msg.ReadFloat();
        vec.z = 0;
        switch (mActiveType)
        {
            case Fight.EMPTY:
               player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_att, vec);
                break;
            case Fight.SWORD:
                player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_coldWeaponAtt, vec);
                break;
            case Fight.GUN:
                // The cast throws if the current weapon is some other weapon class; a null current
                // weapon passes the cast and is caught by the check below.
                DirectGun_4v4 mBazooka = (DirectGun_4v4)player.m_BehaviorControl.GetCurWeapon();
                if (!mBazooka)
                {
                    break;
                }
                List<BulletInfo> BulletInfoList = new List<BulletInfo>();
                int listcount = msg.ReadByte();
                for (int i = 0; i < listcount; i++)
                {
                    BulletInfo _BulletInfo;
                    _BulletInfo.Missileposition.x = msg.ReadFloat();
                    _BulletInfo.Missileposition.y = msg.ReadFloat();
                    // Bullet positions and directions travel as x and y only, and z is always
                    // rebuilt as 0 to match the pairs the sender writes.
                    _BulletInfo.Missileposition.z = 0;
                    _BulletInfo.Missilerotate.x = msg.ReadFloat();
                    _BulletInfo.Missilerotate.y = msg.ReadFloat();
                    _BulletInfo.Missilerotate.z = msg.ReadFloat();
                    _BulletInfo.Missilerotate.w = msg.ReadFloat();
                    _BulletInfo.Direction.x = msg.ReadFloat();
                    _BulletInfo.Direction.y = msg.ReadFloat();
                    _BulletInfo.Direction.z = 0;
                    _BulletInfo.uuid = msg.ReadInt32();
                    BulletInfoList.Add(_BulletInfo);
                }
                mBazooka.ShootBullet(vec,BulletInfoList);
                break;


        }

    }

}
