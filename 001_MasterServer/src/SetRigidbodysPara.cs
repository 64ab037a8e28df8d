/*
 * Sets the maxAngularVelocity cap to 500 on every Rigidbody under the player, once, at
 * construction.
 */
using UnityEngine;

public class SetRigidbodysPara
{
    private Rigidbody[] m_rigidbodys;
    private Component m_player;   // a free-for-all or a 4v4 fighter
    public float m_headBalanceHeight = 1.9f;
    private float m_maxAngularVelocity = 500;

    public SetRigidbodysPara(Component player)
    {
        m_player = player;

        // By default this finds active objects only, so inactive bodies keep Unity's default cap.
        m_rigidbodys = m_player.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < m_rigidbodys.Length; i++)
        {
            m_rigidbodys[i].maxAngularVelocity = m_maxAngularVelocity;
        }
    }
}
