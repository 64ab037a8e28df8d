/*
 * A floating emoji marker that follows a player's head on screen and destroys itself two seconds
 * after it is created. Each frame it picks whose head to follow by game mode. In Home it follows
 * the local player. In DaLuanDou and M4v4 it looks up the id given through SetPlayerid in that
 * mode's room manager, and it stays where it is while that lookup returns null. The head position,
 * raised 1.5 units, is projected to screen space and clamped between 10% and 90% of the screen
 * width and within the full screen height.
 */
using UnityEngine;


public class EmojiObj : MonoBehaviour
{
    private RectTransform rectTrans;
    /// <summary>
    /// Stays -1 until SetPlayerid is called. In the room modes, an id the room manager cannot find
    /// leaves the marker at its last position.
    /// </summary>
    int m_playid = -1;
	float movetime=3f;
    void Awake()
    {
        rectTrans = this.transform as RectTransform;
        // Destruction is scheduled here, so the object lives two seconds whatever the mode and
        // whether or not a player was found.
        Destroy(gameObject, 2);
    }

    void Update()
    {
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.Home)
        {
            Head head = Singleton<PlayerMgr>.getMe().getMyselfPlayer().GetComponentInChildren<Head>();
            Vector2 pos = Camera.main.WorldToScreenPoint(head.transform.position + new Vector3(0, 1.5f, 0));
            rectTrans.position = pos;

            // min is the viewport point (0.1, 1), which is top of screen at 10% width. max is
            // (0.9, 0), which is bottom at 90% width. That is why x is clamped between min and max
            // but y between max and min. Example on a 1000x600 screen: x stays within 100..900 and
            // y within 0..600.
            Vector2 min = Camera.main.ViewportToScreenPoint(new Vector3(0.1f, 1, 0));
            Vector2 max = Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0f, 0));

            float x = Mathf.Clamp(rectTrans.position.x, min.x, max.x);
            float y = Mathf.Clamp(rectTrans.position.y, max.y, min.y);
            rectTrans.position = new Vector2(x, y);
        }
        else if(Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
        {
            if (Singleton<pClientRoomMgr>.getMe().getPlayer(m_playid) != null)
            {
                Head head = Singleton<pClientRoomMgr>.getMe().getPlayer(m_playid).GetComponentInChildren<Head>();
                Vector2 pos = Camera.main.WorldToScreenPoint(head.transform.position + new Vector3(0, 1.5f, 0));
                rectTrans.position = pos;

                Vector2 min = Camera.main.ViewportToScreenPoint(new Vector3(0.1f, 1, 0));
                Vector2 max = Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0f, 0));

                float x = Mathf.Clamp(rectTrans.position.x, min.x, max.x);
                float y = Mathf.Clamp(rectTrans.position.y, max.y, min.y);
                rectTrans.position = new Vector2(x, y);
            }
        }
        else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
        {
            if (p4v4ClientRoomMgr.getMe().getPlayer(m_playid) != null)
            {
                Head head = p4v4ClientRoomMgr.getMe().getPlayer(m_playid).GetComponentInChildren<Head>();
                Vector2 pos = Camera.main.WorldToScreenPoint(head.transform.position + new Vector3(0, 1.5f, 0));
                rectTrans.position = pos;

                Vector2 min = Camera.main.ViewportToScreenPoint(new Vector3(0.1f, 1, 0));
                Vector2 max = Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0f, 0));

                float x = Mathf.Clamp(rectTrans.position.x, min.x, max.x);
                float y = Mathf.Clamp(rectTrans.position.y, max.y, min.y);
                rectTrans.position = new Vector2(x, y);
            }
        }
    }

    /// <summary>
    /// Set this right after Instantiate so the room modes can find the player; Home mode does not
    /// read it.
    /// </summary>
    public void SetPlayerid(int playerid)
    {
        m_playid = playerid;
    }
    
}
