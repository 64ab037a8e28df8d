/*
 * Roller skin. The passive sets the movement's horizontal external force to
 * m_HorizonralexternalForce (3000 by default). The active raises it to
 * m_AddHorizonralexternalForce (8000) and plays an after-image trail on clients; exit restores the
 * force and stops the trail. InitPlayer on the out-control component runs after each of these
 * force changes.
 */
using UnityEngine;

public class SkiddingPifuSkill_4v4 : PlayerSkill_4v4
{
    AfterImageComponent M_AfterImage;

    public float m_HorizonralexternalForce = 3000;
    public float m_AddHorizonralexternalForce = 8000;
    public float m_GhostInterval = 0.1f;
    public float m_GhostFadeOut = 0.5f;

    void Awake()
    {
        m_piFuType = EPiFuType.轮滑手;
        M_AfterImage = gameObject.FetchComponent<AfterImageComponent>();
    }

    public override void PassiveSkill()
    {
        m_player.m_Movement.m_HorizonralexternalForce = m_HorizonralexternalForce;
        m_player.m_Outcontrol.InitPlayer();
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();

        m_player.m_Movement.m_HorizonralexternalForce = m_AddHorizonralexternalForce;
        m_player.m_Outcontrol.InitPlayer();

        // The force changes on the server too; only the after-image effect is client-side.
        if (CommonConstants.isServer)
        {
            return;
        }

        M_AfterImage.Play(gameObject, m_GhostInterval, m_GhostFadeOut);
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
        m_player.m_Movement.m_HorizonralexternalForce = m_HorizonralexternalForce;
        m_player.m_Outcontrol.InitPlayer();

        if (CommonConstants.isServer)
        {
            return;
        }
        M_AfterImage.Stop();
    }
}
