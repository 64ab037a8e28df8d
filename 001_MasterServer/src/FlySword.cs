/*
 * Cold weapon that, once it has a BehaviorControl, hides its sword mesh and collider and shows a
 * hand effect. It also spawns a SwordpointRote that follows the hip; that object's child
 * FlySwordGhost does the fighting, using the player's cold attack force. Losing the holder
 * destroys the ghost, the SwordpointRote and this weapon. Attacking only spends ammo.
 */
using UnityEngine;

//飞剑
public class FlySword : ColdWeapon
{
    public SwordpointRote m_swordpointRoteprefab;
    public GameObject m_HandEffect;
    public GameObject m_SwordObj;

    private SwordpointRote m_swordpointRote;

    [HideInInspector]
    public FlySwordGhost m_FlySwordGhost;

    private bool isInPLayerHand;

    public override void Update()
    {
        base.Update();

        if (m_behaviorControl)
        {
            SetPlayerHand();
        }
        else
        {
            SetNoPlayerHand();
        }
    }

    void SetPlayerHand()
    {
        // isInPLayerHand makes this setup run once per pickup, and the m_swordpointRote check
        // prevents a second instance from spawning.
        if (isInPLayerHand) return;

        isInPLayerHand = true;
        m_SwordObj.SetActive(false);
        m_HandEffect.SetActive(true);
        m_collider.enabled = false;

        if (m_swordpointRote != null) return;

        m_player = m_behaviorControl.m_player;
        m_swordpointRote = (SwordpointRote)GameObject.Instantiate(m_swordpointRoteprefab);
        m_swordpointRote.SetfollowTrans(m_behaviorControl.m_hip.transform);

        m_FlySwordGhost = m_swordpointRote.GetComponentInChildren<FlySwordGhost>();

        m_FlySwordGhost.Init(m_behaviorControl,
            m_player.m_PlayerAttack.m_coldattckforce, m_TakedamageForceSize);
    }

    void SetNoPlayerHand()
    {
        if (!isInPLayerHand) return;

        m_FlySwordGhost.SetDestroy();
        GameObject.Destroy(m_swordpointRote.gameObject);
        GameObject.Destroy(gameObject);
    }

    public override void AttackType(Vector3 vec)
    {
        if (m_InfinityAmmo)
        {
            m_Ammo = 10;
        }
        if (m_Ammo > 0)
        {
            m_Ammo--;
        }
    }
}
