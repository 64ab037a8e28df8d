/*
 * Broadcasts that a player used a prop and shows it. The sender writes the player id and a
 * PropType as an int. For a known player, handle shows a prop tip: the player's name followed by a
 * localized notice for Big, Small or FlyMecha. None and any other value show nothing.
 */
using UnityEngine;
using Lidgren.Network;
using MSCommon;

class pClientMsgPlayerUseItem : basePClientMsg
{
    static pClientMsgPlayerUseItem g_msglogin = null;

    public pClientMsgPlayerUseItem()
    {
        m_e_type = DaluandouServerMessageType.client_logic_playeruseItem;
    }

    public static pClientMsgPlayerUseItem getMe()
    {
		if (g_msglogin == null)
		{
			g_msglogin = new pClientMsgPlayerUseItem();
		}

		return g_msglogin;
	}
	
    public void SendChangeSize(int playerid,PropType propType)
    {
        NetOutgoingMessage nom = createOutMessage();
        nom.Write((short)m_e_type);
        nom.Write(playerid);
        nom.Write((int)propType);
        clientMsgMgr.getMe().Writtenpackage(nom);
    }

    public override void handle(NetIncomingMessage msg)
    {
        int playerid= msg.ReadInt32();
        PropType proptype = (PropType)msg.ReadInt32();

        player mPlayer = Singleton<pClientRoomMgr>.getMe().getPlayer(playerid);
        if (!mPlayer)
            return;

        // The name goes before each notice; the notice texts are keys looked up through
        // LanguageManager for the current language type.
        string playername=mPlayer.m_name;

        switch(proptype)
        {
            case PropType.None:
                break;
            case PropType.Big:
                // obj is declared in this case and reused by the later cases, because a C# switch
                // shares one scope.
                GameObject obj = Singleton<UIManager>.getMe().GetProptip();
                obj.GetComponent<ui_proptip>().settring(playername +LanguageManager.getMe().GetLanguage("使用了巨化药剂,下一回合生效",CommonConstants.LanguageType()));
                break;
            case PropType.Small:
                obj = Singleton<UIManager>.getMe().GetProptip();
                obj.GetComponent<ui_proptip>().settring(playername + LanguageManager.getMe().GetLanguage("使用了缩小药剂,下一回合生效", CommonConstants.LanguageType()));
                break;
            case PropType.FlyMecha:
                obj = Singleton<UIManager>.getMe().GetProptip();
                obj.GetComponent<ui_proptip>().settring(playername + LanguageManager.getMe().GetLanguage("使用了飞行机甲,下一回合生效", CommonConstants.LanguageType()));
                break;
            default:
            break;
        }

    }
}
