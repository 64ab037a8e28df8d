/*
 * Teleports a player to m_PortalPos while their "Rigidbodys"-tagged collider stays in this
 * trigger. It uses player in Home and DaLuanDou modes and Player_4v4 in M4v4 mode.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{

    private Rigidbody m_hipRig;

    public Transform m_PortalPos;

    void OnTriggerExit(Collider other)
    {
        if (other.tag != "Rigidbodys")//玩家脚下的collider
        {
            return;

        }
    }
    void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Rigidbodys"))//玩家脚下的collider
        {
            return;

        }
        // In any mode other than these three, nothing happens.
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.Home || Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
        {
            player playerscp = other.transform.root.GetComponent<player>();
            if (!playerscp)
            {
                return;
            }
            if (!playerscp.canControl())
            {
                return;
            }


            // Any positive m_time_portal blocks teleporting. Each teleport sets it to 1, and
            // nothing in this class lowers it.
            if (playerscp.m_time_portal>0)
            {
                return;
            }

  
            playerscp.m_time_portal = 1f;
            playerscp.m_PlayerSetPositon.SetPositon(m_PortalPos.position);

           
           
        }
        else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
        {
            Player_4v4 playerscp = other.transform.root.GetComponent<Player_4v4>();
            if (!playerscp)
            {
                return;
            }
            if (!playerscp.canControl())
            {
                return;
            }


            if (playerscp.m_time_portal > 0)
            {
                return;
            }


            playerscp.m_time_portal = 1f;
            playerscp.m_PlayerSetPositon.SetPositon(m_PortalPos.position);
        }
        
    }
}
