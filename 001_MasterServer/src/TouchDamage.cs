/*
 * Deals repeated contact damage to whatever touches this object, limited by a shared cooldown.
 * Every trigger and collision callback, including exits, goes through DirectionDamage. That method
 * skips while the timer is below the interval; otherwise it sends damage to a player in the
 * current game mode and to any ObjectHealth on the touched object. Each hit starts the
 * Entercooling coroutine, which zeroes the timer that Update keeps advancing.
 */
using UnityEngine;

public class TouchDamage : MonoBehaviour
{
    public int TakeDamageSize;

    float TakeDamageCount;
    public float TakeDamageInterval = 0.1f;

    public bool m_IsHardStraight = true;
    // Use this for initialization
    void Start()
    {
        // Starting the counter full lets the very first touch deal damage at once: with the
        // default 0.1 interval, the counter reads 0.1 and passes the check.
        TakeDamageCount = TakeDamageInterval;
    }

    // Update is called once per frame
    void Update()
    {
        //统计刷新伤害
        TakeDamageCount = TakeDamageCount + Time.unscaledDeltaTime;

    }

    void OnTriggerEnter(Collider collider)
    {
        DirectionDamage(collider);
    }

    void OnTriggerStay(Collider collider)
    {
        DirectionDamage(collider);
    }

    void OnTriggerExit(Collider collider)
    {
        DirectionDamage(collider);
    }

    void OnCollisionEnter(Collision collision)
    {
        DirectionDamage(collision.collider);
    }

    void OnCollisionStay(Collision collision)
    {
        DirectionDamage(collision.collider);
    }

    void OnCollisionExit(Collision collision)
    {
        DirectionDamage(collision.collider);
    }
    
    void DirectionDamage(Collider collider)
    {
        //如果刷新时间未到 则不造成伤害
        if (TakeDamageCount < TakeDamageInterval)
        {
            return;
        }

        // A tagged body part without the expected player component on its root returns early, so
        // the ObjectHealth step below is skipped too. In any other game mode, the code falls
        // through to ObjectHealth.
        if (collider.CompareTag("Rigidbodys"))
        {
            if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou)
            {

                player _player = collider.transform.root.GetComponent<player>();
                if (!_player)
                {
                    return;
                }

                StartCoroutine(Entercooling());

                int Index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;
                _player.m_healthHandle.PlayerSendTakeDamage(TakeDamageSize, this.gameObject, Vector3.zero, Index, 0, m_IsHardStraight);
            }
            else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4)
            {
                Player_4v4 player4v4 = collider.transform.root.GetComponent<Player_4v4>();
                if (!player4v4)
                {
                    return;
                }
                StartCoroutine(Entercooling());
                int Index = collider.transform.GetComponent<RigidBodyIndexHolder>().Index;
                // Builds a scene-sourced damage packet with no weapon and zero force; only the
                // damage amount and the hit body index vary.
                DamageForce_4v4 _DamageForce_4v4 = new DamageForce_4v4();
                _DamageForce_4v4.AttackObjType = E_AttackObjType.e_Scenes;
                _DamageForce_4v4.playerid = -2;
                _DamageForce_4v4.weaponType = E_WeaponType.None;
                _DamageForce_4v4.damage = TakeDamageSize;
                _DamageForce_4v4.ForceDir = Vector3.zero;
                _DamageForce_4v4.index = Index;
                _DamageForce_4v4.ForceSize = 0;
                player4v4.m_healthHandle.PlayerSendTakeDamage(_DamageForce_4v4, m_IsHardStraight);
            }
        }

        ObjectHealth oh = collider.transform.GetComponent<ObjectHealth>();
        if (oh)
        {
            StartCoroutine(Entercooling());
            oh.ReduceHp(TakeDamageSize);
        }
    }

    /// <summary>
    /// The timer resets one frame after the hit, so contacts handled before that frame passes still
    /// see the old value and can also deal damage.
    /// </summary>
    System.Collections.IEnumerator Entercooling()
    {
        yield return null;
        TakeDamageCount = 0;
    }
}
