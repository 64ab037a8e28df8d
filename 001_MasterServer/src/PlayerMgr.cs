/*
 * Keeps the local player's character and builds characters from skin prefabs. CreateCharacter asks
 * PlayerPrefabMgr for the skin's prefab path, loads it from Resources and spawns it turned 90
 * degrees about Y. It then copies id, level, name, skin and avatar onto the player component.
 * ChangeCharacter rebuilds the local character in the same place with a new skin.
 */
using UnityEngine;

/// <summary>
/// 主场景（Home）里本机角色的管理：创建角色、记下本机角色、换皮肤
/// </summary>
public class PlayerMgr : Singleton<PlayerMgr>
{
    player m_myself;

    // 本机账号的玩家 id
    public static int getMySelfPlayId()
    {
        return Account.getMe().getPlayId();
    }

    public player getMyselfPlayer()
    {
        return m_myself;
    }

    public void SetMyselfPlayer(player _player)
    {
        m_myself = _player;
    }

    // 按皮肤加载角色预置件并放到 pos；皮肤没有预置件时返回 null
    public player CreateCharacter(int playid, Vector3 pos, int level, string pifu, string name, string touxiang)
    {
        string path = PlayerPrefabMgr.getMe().GetskinPath(pifu);
        GameObject res = Resources.Load<GameObject>(path);
        if (res == null)
        {
            logMgr.log("没有角色预置件: " + path);
            return null;
        }
        GameObject o = Instantiate(res, pos, Quaternion.Euler(new Vector3(0, 90, 0)));
        player p = o.GetComponent<player>();
        if (p == null)
        {
            return null;
        }
        p.m_playid = playid;
        p.m_level = level;
        p.m_name = name;
        p.m_playPifu = pifu;
        p.m_touxiang = touxiang;
        return p;
    }

    // 换皮肤：在原处用新皮肤重建本机角色
    public void ChangeCharacter(string pifu)
    {
        player old = m_myself;
        if (old == null)
        {
            return;
        }
        // The new character is built before the old one is destroyed. If the skin fails to load,
        // the current character and m_myself stay unchanged.
        player p = CreateCharacter(old.m_playid, old.transform.position, old.m_level, pifu, old.m_name, old.m_touxiang);
        if (p == null)
        {
            return;
        }
        old.DestroySelf();
        m_myself = p;
    }
}
