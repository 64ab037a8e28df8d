/*
 * Builds and decodes the scene-object creation message. Both senders write a type short, a new id
 * from CreateUUID.CreateID, the position, the rotation and an object-type int, then pass the
 * message to clientMsgMgr. handle reads the same fields from the id onward and asks
 * SenceObjManager to create the object. Balloon messages carry one extra int, a sprite index,
 * which handle reads only when the type decodes as Balloon and uses to pick the balloon's sprite.
 * The class is reached through getMe, which creates one shared instance on first call and reuses
 * it.
 */
using Lidgren.Network;
using UnityEngine;

class clientMsgCreateOBj : basePClientMsg
{
    static clientMsgCreateOBj g_msglogin;
    public clientMsgCreateOBj()
    {
        m_e_type = MSCommon.DaluandouServerMessageType.client_logic_server_createobj;
    }

    public static clientMsgCreateOBj getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new clientMsgCreateOBj();
        }
        return g_msglogin;
    }

    public void SendCreateFireBallToPserver(E_SenceObjType e_SenceObjType, Vector3 vector, Quaternion quaternion)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        // Field order here must match the read order in handle: id, x, y, z, rotation x, y, z, w,
        // then the type int.
        msg.Write(CreateUUID.CreateID());
        msg.Write(vector.x);
        msg.Write(vector.y);
        msg.Write(vector.z);
        msg.Write(quaternion.x);
        msg.Write(quaternion.y);
        msg.Write(quaternion.z);
        msg.Write(quaternion.w);
        msg.Write((int)e_SenceObjType);

        clientMsgMgr.getMe().Writtenpackage(msg);
    }

    public void SendCreateBalloonToPserver(Vector3 vector, Quaternion quaternion,int SpriteIndex)
    {
        NetOutgoingMessage msg = createOutMessage();
        msg.Write((short)m_e_type);
        msg.Write(CreateUUID.CreateID());
        msg.Write(vector.x);
        msg.Write(vector.y);
        msg.Write(vector.z);
        msg.Write(quaternion.x);
        msg.Write(quaternion.y);
        msg.Write(quaternion.z);
        msg.Write(quaternion.w);
        //气球
        msg.Write(1);
        msg.Write(SpriteIndex);
        clientMsgMgr.getMe().Writtenpackage(msg);
    }
    public override void handle(Lidgren.Network.NetIncomingMessage msg)
    {
        Vector3 vec;
        Quaternion quaternion;
        long uuid = msg.ReadInt64();
        vec.x = msg.ReadFloat();
        vec.y = msg.ReadFloat();
        vec.z = msg.ReadFloat();
        quaternion.x = msg.ReadFloat();
        quaternion.y = msg.ReadFloat();
        quaternion.z = msg.ReadFloat();
        quaternion.w = msg.ReadFloat();
        E_SenceObjType e_SenceObjType = (E_SenceObjType)msg.ReadInt32();

        // Only the balloon branch reads the trailing sprite index. Other types end after the type
        // int, so reading the index for them would run past their data.
        if (e_SenceObjType == E_SenceObjType.Balloon)
        {
            int SpriteIndex = msg.ReadInt32();
            SenceObj _SenceObj=Singleton<SenceObjManager>.getMe().CreateObj(uuid, e_SenceObjType, vec, quaternion);
            SpriteRenderer _SpriteRenderer = _SenceObj.gameObject.GetComponentInChildren<SpriteRenderer>();
            System.Collections.Generic.IList<Sprite> _BalloonImages = Singleton<BalloonMgr>.getMe().m_BalloonImage;
            // A negative or out-of-range index leaves the prefab's own sprite in place. For
            // example, index 5 with three images is skipped.
            if (_BalloonImages != null && SpriteIndex >= 0 && SpriteIndex < _BalloonImages.Count)
            {
                _SpriteRenderer.sprite = _BalloonImages[SpriteIndex];
            }
        }
        else
        {
            Singleton<SenceObjManager>.getMe().CreateObj(uuid, e_SenceObjType, vec, quaternion);
        }

    }
}
