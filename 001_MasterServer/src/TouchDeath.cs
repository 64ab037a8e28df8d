/*
 * Applies a fixed 100000 damage on first contact, with no cooldown, through either a collision or
 * a trigger entry; stay and exit events are not handled. Both handlers share the same steps. A
 * tagged body part sends damage to its root's player component, in the format for the current game
 * mode, with the hard-straight flag always true. Then any ObjectHealth on the touched object loses
 * the same amount.
 */
using UnityEngine;

public class TouchDeath : MonoBehaviour
{
    public TouchDeath() { }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Rigidbodys"))
        {
            if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
            {
                player _player = collision.transform.root.GetComponent<player>();
                // When the tagged part's root lacks a player component, the handler returns here
                // and never reaches the ObjectHealth step.
                if (!_player)
                {
                    return;
                }

                int Index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
                // Unlike TouchDamage, this passes the constant true instead of a configurable
                // hard-straight flag.
                _player.m_healthHandle.PlayerSendTakeDamage(100000, this.gameObject, Vector3.zero, Index, 0, true);
            }
            else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
            {
                Player_4v4 player4v4 = collision.transform.root.GetComponent<Player_4v4>();
                if (!player4v4)
                {
                    return;
                }
                int Index = collision.transform.GetComponent<RigidBodyIndexHolder>().Index;
                DamageForce_4v4 _DamageForce_4v4 = new DamageForce_4v4();
                // Same scene-sourced, weaponless, zero-force packet layout that TouchDamage uses,
                // with damage fixed at 100000.
                _DamageForce_4v4.AttackObjType = E_AttackObjType.e_Scenes;
                _DamageForce_4v4.playerid = -2;
                _DamageForce_4v4.weaponType = E_WeaponType.None;
                _DamageForce_4v4.damage = 100000;
                _DamageForce_4v4.ForceDir = Vector3.zero;
                _DamageForce_4v4.index = Index;
                _DamageForce_4v4.ForceSize = 0;
                player4v4.m_healthHandle.PlayerSendTakeDamage(_DamageForce_4v4, true);
            }
        }
        // This step also runs for objects that lack the Rigidbodys tag, and in game modes other
        // than the two handled above.
        ObjectHealth oh = collision.transform.GetComponent<ObjectHealth>();
        if (oh)
        {
            oh.ReduceHp(100000);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Trigger version of the collision handler above; it reads the tag and components from the
        // other collider's transform.
        if (other.transform.CompareTag("Rigidbodys"))
        {
            if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
            {
                player _player = other.transform.root.GetComponent<player>();
                if (!_player)
                {
                    return;
                }

                int Index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;
                _player.m_healthHandle.PlayerSendTakeDamage(100000, this.gameObject, Vector3.zero, Index, 0, true);
            }
            else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
            {
                Player_4v4 player4v4 = other.transform.root.GetComponent<Player_4v4>();
                if (!player4v4)
                {
                    return;
                }
                int Index = other.transform.GetComponent<RigidBodyIndexHolder>().Index;
                DamageForce_4v4 _DamageForce_4v4 = new DamageForce_4v4();
                _DamageForce_4v4.AttackObjType = E_AttackObjType.e_Scenes;
                _DamageForce_4v4.playerid = -2;
                _DamageForce_4v4.weaponType = E_WeaponType.None;
                _DamageForce_4v4.damage = 100000;
                _DamageForce_4v4.ForceDir = Vector3.zero;
                _DamageForce_4v4.index = Index;
                _DamageForce_4v4.ForceSize = 0;
                player4v4.m_healthHandle.PlayerSendTakeDamage(_DamageForce_4v4, true);
            }
        }
        ObjectHealth oh = other.transform.GetComponent<ObjectHealth>();
        if (oh)
        {
            oh.ReduceHp(100000);
        }
    }
}
