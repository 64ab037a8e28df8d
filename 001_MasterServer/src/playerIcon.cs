/*
 * A player's icon button in a room view, bound to a player id. InitIcon loads that player's
 * portrait sprite through the room manager. ShowHideHuangguang shows the crown image only on the
 * icon whose id matches the given one. Clicking the icon of anyone other than the local player
 * asks for confirmation before sending a friend request with that id.
 */
using UnityEngine;
using UnityEngine.UI;
public class playerIcon:MonoBehaviour
{

	public Image m_playerIconImg;
	public Image m_playerhuangguanImg;
	public RectTransform m_rect;

	public int m_playerid;

	private Button btn;
	void Awake()
	{
         // Needs child objects named Icon and huangguang and a Button on this object; if Find
         // returns null, the GetComponent call throws.
         m_playerIconImg=transform.Find("Icon").GetComponent<Image>();
         m_playerhuangguanImg = transform.Find("huangguang").GetComponent<Image>();
         m_rect = this.transform as RectTransform;
         btn = GetComponent<Button>();
         btn.onClick.AddListener(_addfriend);
	}
	
	void _addfriend()
    {
        if (m_playerid == Account.getMe().getPlayId())
            return;
        ui_messageBox1.ShowOrHide(true);
        ui_messageBox1.getMe().setString("是否添加对方为好友？");
        ui_messageBox1.getMe().setAddFriendcallBack(MasterServer.addFriend.getMe().send, m_playerid.ToString());

	}	    

	public void DisableIcon()
	{
		// Id 0 marks the icon as unbound; the sprite already shown is kept.
		m_playerid=0;
	}
	public void InitIcon()
	{
	    player m_player= Singleton<pClientRoomMgr>.getMe().getPlayer(m_playerid);
	    if(m_player == null)
	        return;
	    Sprite m_onlinetex;

	    // If the player is not in the room or the portrait path has no sprite, the current image
	    // is left as it is.
	    m_onlinetex = Resources.Load<Sprite>(m_player.m_touxiang);
	    if(m_onlinetex == null)
	        return; 
	    m_playerIconImg.sprite = m_onlinetex;
	    Debug.Log("m_player:"+m_player+gameObject.name);

	}

	public void ShowHideHuangguang(int playerid)
	{
	    if(playerid==m_playerid)
	        m_playerhuangguanImg.gameObject.SetActive(true);
	    else
            m_playerhuangguanImg.gameObject.SetActive(false);
	}

}
