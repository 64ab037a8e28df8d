/*
 * Drives a set of swords around their owner each frame, choosing one behavior by priority: orbit
 * when the owner is dead, chase targets while an attack command is active, attack-orbit aligned
 * with the held weapon, and otherwise follow the movement state. StartAccack stores the target
 * list and deals random targets; ChangeTarget reassigns a sword whose target died and ends the
 * attack when no targets remain.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwordMgr_4v4 : MonoBehaviour
{
    public SwordAI_4v4[] swords;
    public Transform accackAroundPos;
    private Player_4v4 _player;
    e_play_State_type play_cur_state;
    private List<Player_4v4> targets;
    private bool attackCommond = false;

    public void StartAccack(List<Player_4v4> _player)
    {
        // Stores the caller's list itself, so later changes to it are seen here.
        targets = _player;
        attackCommond = true;
        Randomdistribute();
    }

    public void EndAttack()
    {
        attackCommond = false;
    }

    public void Randomdistribute()
    {
        if (targets.Count == 0)
            return;
        for (int i = 0; i < swords.Length; i++)
        {
            // Int Range excludes the top, so any index from 0 to Count-1 can be chosen, and swords
            // may share a target.
            int index = UnityEngine.Random.Range(0, targets.Count);
            swords[i].SetTarget(targets[index]);
        }
    }

    public void ChangeTarget(SwordAI_4v4 ai)
    {
        List<Player_4v4> buff = new List<Player_4v4>();
        for (int i = 0; i < targets.Count; i++)
        {
            // Destroyed Unity objects compare equal to null, so this skips players that no longer
            // exist.
            if (targets[i] == null)
                continue;
            buff.Add(targets[i]);
        }
        if (buff.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, buff.Count);
            ai.SetTarget(buff[index]);
        }
        else if (buff.Count == 0)
        {
            // With no players left the command ends and the swords fall back to the other
            // behaviors.
            attackCommond = false;
        }
    }
    // Use this for initialization
    void Start()
    {
        _player = transform.root.GetComponent<Player_4v4>();
        for (int i = 0; i < swords.Length; i++)
        {
            // Each sword needs this manager before AttackTarget can call ChangeTarget.
            swords[i].SetMgr(this);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        play_cur_state = _player.GetCurrentState();
        if (_player.isDead())
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                    swords[i].Arround();
            }
            return;
        }
        if (attackCommond)
        {
            for (int i = 0; i < swords.Length; i++)
            {

                if (swords != null && swords[i] != null)
                    swords[i].AttackTarget();
            }
            return;
        }

        // Any current weapon puts the swords in attack orbit, and the movement-state branch below
        // then does not run.
        if(_player.GetComponent<BehaviorControl_4v4>().GetCurWeapon() != null && swords != null)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                
                if (swords[i] != null)
                {
                    
                    // Re-aimed along the weapon's forward before each sword moves.
                    accackAroundPos.forward = _player.GetComponent<BehaviorControl_4v4>().GetCurWeapon().transform.forward;
                    swords[i].AttackArround();
                }
                    
            }
            return;
        }
        // States outside these three groups leave the swords where they are this frame.
        if (play_cur_state == e_play_State_type.e_AiType_Idle || play_cur_state == e_play_State_type.e_AiType_jump
            || play_cur_state == e_play_State_type.e_AiType_xiadun)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                    swords[i].Arround();
            }
        }
        else if (play_cur_state == e_play_State_type.e_AiType_run_left ||
            play_cur_state == e_play_State_type.e_AiType_walk_left || play_cur_state == e_play_State_type.e_AiType_jump_left
            || play_cur_state == e_play_State_type.e_AiType_xiadun_left)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                    swords[i].Back();
            }
        }
        else if (play_cur_state == e_play_State_type.e_AiType_jump_right|| play_cur_state == e_play_State_type.e_AiType_run_right ||
            play_cur_state == e_play_State_type.e_AiType_walk_right || play_cur_state == e_play_State_type.e_AiType_xiadun_right)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                    swords[i].Forward();
            }
        }
    }

}
