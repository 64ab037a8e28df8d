/*
 * Swaps the player for a Feidie. The prefab loads once at construction. RideFeidie spawns an
 * instance at the hip and hides the player, and NoRideFeidie destroys it and shows the player
 * again.
 */
using UnityEngine;

public class PlayerMounts
{
    public player m_player;

    public Feidie m_feidie;
    private Feidie m_feidieprefab;

    public PlayerMounts(player player)
    {
        m_player = player;
        Init();
    }

    void Init()
    {
        m_feidieprefab = Resources.Load<Feidie>("Prefabs/zaiju/feidie/feidie");
    }

    public void RideFeidie()
    {
        m_feidie = GameObject.Instantiate(m_feidieprefab, m_player.getHipPosition(), Quaternion.identity);
        m_feidie.SetPlayer(m_player);
        m_player.gameObject.SetActive(false);
    }

    public void NoRideFeidie()
    {
        // Needs a prior RideFeidie, and m_feidie still points at the destroyed instance
        // afterwards.
        GameObject.Destroy(m_feidie.gameObject);
        m_player.gameObject.SetActive(true);
    }
}
