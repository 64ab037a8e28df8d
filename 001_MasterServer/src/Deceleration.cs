/*
 * Slows a player when a "Rigidbodys"-tagged collider enters this trigger and resets them on exit,
 * both through the player's C_Outcontrol.
 */
using UnityEngine;

public class Deceleration : MonoBehaviour {

    /// <summary>
    /// Stops repeated Slow calls until some collider leaves; any exit re-arms it, even an untagged
    /// one.
    /// </summary>
    private bool CanSlow=true;
    C_Outcontrol _outcontrol;
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Rigidbodys" || !CanSlow)//玩家脚下的collider
        {
            return;

        }
        player playerscp = col.transform.root.GetComponent<player>();
        _outcontrol = playerscp.m_Outcontrol;
        _outcontrol.Slow();
        CanSlow = false;
    }
    void OnTriggerExit(Collider col)
    {
        CanSlow = true;
        if (col.tag != "Rigidbodys")
        {
            return;

        }
        player playerscp = col.transform.root.GetComponent<player>();
        _outcontrol = playerscp.m_Outcontrol;
        _outcontrol.ResetPlayer();


    }
}
