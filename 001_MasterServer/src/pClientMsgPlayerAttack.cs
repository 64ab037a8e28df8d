/*
 * Encodes and replays player attacks. Each send method writes the own player id, an attack kind
 * and an aim x/y; gun shots also add a list of bullets of nine 32-bit values each. handle looks up
 * the attacking player and rebuilds the direction with z set to 0. It turns the kind into a state
 * change for empty-handed and sword attacks. For guns, it fires whichever gun type that player
 * holds on this side.
 */
using UnityEngine;

using Lidgren.Network;
using MSCommon;
using System.Collections.Generic;

class pClientMsgPlayerAttack : basePClientMsg
{
    /// <summary>
    /// Single shared instance, created lazily by getMe.
    /// </summary>
    static pClientMsgPlayerAttack g_msglogin = null;

    public pClientMsgPlayerAttack()
    {
        m_e_type = DaluandouServerMessageType.client_logic_PlayerAttack;
    }

    public static pClientMsgPlayerAttack getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new pClientMsgPlayerAttack();
        }
        return g_msglogin;
    }

    //主角拳头攻击
    public void SendEMPTYAttack(Vector3 dir)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        nom.Write((int)Fight.EMPTY);
        nom.Write(dir.x);
        nom.Write(dir.y);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    //主角近战攻击
    public void SendColdWeaponAttack(Vector3 dir)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        nom.Write((int)Fight.SWORD);
        nom.Write(dir.x);
        nom.Write(dir.y);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }


    //远程攻击
    public void SendHotWeaponAttack(Vector3 vec,List<BulletInfo> BulletInfoList)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        nom.Write((int)Fight.GUN);
        nom.Write(vec.x);
        nom.Write(vec.y);
        // The bullet count goes before the bullets so the receiver knows how many nine-value
        // blocks to read.
        nom.Write(BulletInfoList.Count);
        for (int i = 0; i < BulletInfoList.Count;i++ )
        {
            BulletInfo mBulletInfo = BulletInfoList[i];
            nom.Write(mBulletInfo.Missileposition.x);
            nom.Write(mBulletInfo.Missileposition.y);
            nom.Write(mBulletInfo.Missilerotate.x);
            nom.Write(mBulletInfo.Missilerotate.y);
            nom.Write(mBulletInfo.Missilerotate.z);
            nom.Write(mBulletInfo.Missilerotate.w);
            nom.Write(mBulletInfo.Direction.x);
            nom.Write(mBulletInfo.Direction.y);
            // Each bullet gets a fresh id from CreateUUID, narrowed to int to match the ReadInt32
            // on the receiving side.
            nom.Write((int)CreateUUID.CreateID());
        }
        clientMsgMgr.getMe().Writtenpackage(nom);
    }


    //天基武器射击
    public void SendSpaceBasedWeaponAttack(Vector3 pos)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(PlayerMgr.getMySelfPlayId());
        // Sent with the gun kind and no bullet count. The receiver tells it apart from a bullet
        // shot only by finding a Space_based weapon in the player's hand rather than a DirectGun.
        nom.Write((int)Fight.GUN);
        nom.Write(pos.x);
        nom.Write(pos.y);

        clientMsgMgr.getMe().Writtenpackage(nom);
    }
    

    public override void handle(NetIncomingMessage msg)
    {
        int playid = msg.ReadInt32();

        Fight actionkind;
        Vector3 direction;

        // If the player is unknown, the rest of the message is left unread and dropped.
        player mplayer = Singleton<pClientRoomMgr>.Instance.getPlayer(playid);
        if (!mplayer)
        {
            return;
        }
        
        actionkind = (Fight)(msg.ReadInt32());

        direction.x = msg.ReadFloat();
        direction.y = msg.ReadFloat();

        direction.z = 0;

        switch (actionkind)
        {
            case Fight.EMPTY:
                {
                    mplayer.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_att, direction);
                }
                break;
            case Fight.SWORD:
                {
                    mplayer.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_coldWeaponAtt, direction);
                    
                }
                break;
            case Fight.GUN:
                {
                    #region 狙击
                    // The held weapon decides the layout of what follows. A DirectGun expects a
                    // bullet count and bullets, a Space_based weapon reads nothing more, and any
                    // other weapon leaves the message unused.
                    if (mplayer.m_BehaviorControl.m_weapon is DirectGun)
                    {
                        DirectGun directGun = (DirectGun)mplayer.m_BehaviorControl.m_weapon;
                        List<BulletInfo> BulletInfoList = new List<BulletInfo>();
                        int count = msg.ReadInt32();
                        // Eight floats plus one int per bullet, each 32 bits, make 288 bits per
                        // bullet.
                        const long bulletInfoBits = 9 * 32;
                        // Rejects a negative count, or one the unread bits cannot hold, before any
                        // bullet is read; e.g. with 600 bits left, 600 / 288 = 2, so a count of 3
                        // stops the shot.
                        if (count < 0 || count > (msg.LengthBits - msg.Position) / bulletInfoBits)
                        {
                            return;
                        }
                        for (int i = 0; i < count; i++)
                        {
                            BulletInfo mBulletInfo = new BulletInfo();
                            mBulletInfo.Missileposition.x = msg.ReadFloat();
                            mBulletInfo.Missileposition.y = msg.ReadFloat();
                            mBulletInfo.Missileposition.z = 0;
                            mBulletInfo.Missilerotate.x = msg.ReadFloat();
                            mBulletInfo.Missilerotate.y = msg.ReadFloat();
                            mBulletInfo.Missilerotate.z = msg.ReadFloat();
                            mBulletInfo.Missilerotate.w = msg.ReadFloat();
                            mBulletInfo.Direction.x = msg.ReadFloat();
                            mBulletInfo.Direction.y = msg.ReadFloat();
                            mBulletInfo.Direction.z = 0;
                            mBulletInfo.uuid = msg.ReadInt32();
                            BulletInfoList.Add(mBulletInfo);
                        }

                        // The whole list is passed at once, so the gun gets the same positions,
                        // rotations and ids the shooter generated.
                        directGun.ShootBullet(direction, BulletInfoList);
                    }
                    else if (mplayer.m_BehaviorControl.m_weapon is Space_based)
                    {
                        Space_based spaceGun = (Space_based)mplayer.m_BehaviorControl.m_weapon;
                        spaceGun.ShootLaser(direction);
                    }
                    #endregion
                }
                break;
        }

    }
}
