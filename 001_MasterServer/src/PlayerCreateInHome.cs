/*
 * On Awake, spawns the local character at this object's position from Account data and registers
 * it as the local player, unless one is already registered.
 */
using UnityEngine;

public class PlayerCreateInHome : MonoBehaviour
{
    void Awake()
    {
        if (Singleton<PlayerMgr>.getMe().getMyselfPlayer() != null) return;
        player play = Singleton<PlayerMgr>.getMe().CreateCharacter(Account.getMe().getPlayId(), transform.position, Account.getMe().m_playerlevel,
            Account.getMe().m_pifudata, Account.getMe()._PlayerName, Account.getMe().m_touxiang);
        Singleton<PlayerMgr>.getMe().SetMyselfPlayer(play);
    }
}
