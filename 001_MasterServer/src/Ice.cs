/*
 * While any collider of a player stays inside, this ice registers itself on that player's
 * C_Outcontrol; when a "Rigidbodys"-tagged collider leaves, the player is reset.
 */
using UnityEngine;

public class Ice : MonoBehaviour {


    private bool CanStop = true;

    C_Outcontrol    _outcontrol;
    C_Movement _cmovement;

    private Rigidbody hip;



    public bool NeedexternalForce;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider col)
    {
        player playerscp = col.transform.root.GetComponent<player>();
        if (playerscp == null)
        {
            return;
        }
        _outcontrol = playerscp.m_Outcontrol;
        _cmovement = playerscp.m_Movement;

        // Reassigned every physics step a player collider stays, so with overlapping ice the last
        // one to run holds the slot.
        _outcontrol.m_ice = this;

        // Only colliders that carry a Hip component update the cached hip Rigidbody.
        if (col.GetComponent<Hip>())
        {
            hip = col.GetComponent<Hip>().GetComponent<Rigidbody>();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Rigidbodys")//玩家脚下的collider
        {
            return;

        }

        player playerscp = col.transform.root.GetComponent<player>();
        _outcontrol = playerscp.m_Outcontrol;

        _outcontrol.ResetPlayer();

    }
}
