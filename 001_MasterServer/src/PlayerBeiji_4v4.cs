/*
 * Server-side knockback: a hit from a cold weapon, player or bullet becomes a force vector that is
 * sent as an added-force message for the hit body part index. On clients, and for any other
 * attacker type, nothing happens.
 */
using UnityEngine;

/// <summary>
/// 玩家被击类
/// 1、小怪被击
/// 2、玩家被击动画
/// </summary>
public class PlayerBeiji_4v4 : MonoBehaviour
{
    public Player_4v4 m_player;      //玩家自己

    void Start ()
    {
        m_player = GetComponent<Player_4v4>();
    }

    /// <summary>
    /// 玩家受击--server端
    /// 1人受到的时候无，2人，3人受到时被击退
    /// </summary>
    public void Beiji(BeijiMode atttype, E_AttackObjType AttackObjType, Vector3 forceDir, float forceSize, int index)
    {
        if ( !CommonConstants.isServer )
        {
            return;
        }

        if ( AttackObjType == E_AttackObjType.e_coldweapon 
            || AttackObjType == E_AttackObjType.e_player 
            || AttackObjType == E_AttackObjType.e_Bullet )
        {
            // 玩家
            Net_beiji_Player(atttype, forceDir, forceSize, index);
        }
    }

    //该玩家被怪击退
    private void Net_beiji_Player(BeijiMode atttype, Vector3 forceDir, float forceSize, int index)
    {
        Vector3 ddd = forceDir.normalized * forceSize;
        // Zeroing z keeps the push in the XY plane; e.g. direction (3,4,5) with size 2 gives about
        // (0.85,1.13,0).
        ddd = new Vector3(ddd.x, ddd.y, 0);

        M4v4clientMsgPlayerAddForce.getMe().SendAddedForce(m_player, index, ddd);
    }
}
