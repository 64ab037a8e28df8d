/*
 * Chooses one motion mode per frame for all of its owner's swords, in priority order. If the owner
 * is dead they circle; if an attack command is active they chase their targets; if a weapon is
 * held they circle in attack mode along the weapon's forward. Otherwise idle, jump and xiadun
 * states circle, left-moving states call Back, and right-moving states call Forward. Any other
 * state leaves the swords where they are. StartAccack stores the target list and hands out targets
 * at random, and ChangeTarget gives a sword a new target when its current one dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwordMgr : MonoBehaviour
{
    public SwordAI[] swords;
    player _player;
    public Transform accackAroundPos;
    e_play_State_type play_cur_state;
    /// <summary>
    /// Holds the caller's list object itself, not a copy, so changes the caller makes are seen
    /// here.
    /// </summary>
    List<player> targets;
    bool attackCommond;

    /// <summary>
    /// ChangeTarget is reached only through AttackTarget, which runs only while attackCommond is
    /// set, so targets is always assigned before it is read there.
    /// </summary>
    public void StartAccack(List<player> _player)
    {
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
        // With an empty list, attack mode still turns on, but each sword keeps whatever target it
        // had before.
        if (targets.Count == 0)
        {
            return;
        }
        for (int i = 0; i < swords.Length; i++)
        {
            // The integer Range excludes the upper bound. For example, with 3 targets the index is
            // 0 to 2, and several swords may get the same player.
            int index = Random.Range(0,targets.Count);
            swords[i].SetTarget(targets[index]);
        }
    }

    /// <summary>
    /// Destroyed players compare equal to null and are dropped here. Dead but still existing
    /// players are kept, so a dead one can be picked again and replaced on a later frame.
    /// </summary>
    public void ChangeTarget(SwordAI ai)
    {
        List<player> pp = new List<player>();
        for (int i = 0; i < targets.Count; i++)
        {
            if(targets[i]==null)
            {
                continue;
            }
            pp.Add(targets[i]);
        }
        if (pp.Count > 0)
        {
            int index = Random.Range(0, pp.Count);
            ai.SetTarget(pp[index]);
        }else if (pp.Count == 0)
        {
            // With no players left, attack mode ends and the swords fall back to the
            // lower-priority modes.
            attackCommond = false;
        }
    }
 
    void Start()
    {
        // The owner must be the player on this object's root. Every sword gets this manager so it
        // can call ChangeTarget.
        _player = transform.root.GetComponent<player>();
        for (int i = 0; i < swords.Length; i++)
        {
            swords[i].SetMgr(this);
        }
    }

    void Update()
    {
        play_cur_state = _player.GetCurrentState();
        // Death comes first, so a dead owner's swords only circle, even during an attack command.
        if (_player.isDead())
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                {
                    swords[i].Arround();
                }
            }
            return;
        }
        if (attackCommond)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                {
                    swords[i].AttackTarget();
                }
            }
            return;
        }
        if(_player.GetComponent<BehaviorControl>().m_weapon !=null&&swords!=null)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords[i] != null)
                {
                    // Points accackAroundPos along the held weapon's forward before each sword
                    // moves in attack-orbit mode.
                    accackAroundPos.forward = _player.GetComponent<BehaviorControl>().m_weapon.transform.forward;
                    swords[i].AttackArround();
                }
            }
            return;
        }
        // States that are not moving sideways keep the swords circling.
        if (play_cur_state == e_play_State_type.e_AiType_Idle || 
            play_cur_state == e_play_State_type.e_AiType_jump||
            play_cur_state==e_play_State_type.e_AiType_xiadun)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                {
                    swords[i].Arround();
                }
            }
            return;
        }

        if (play_cur_state == e_play_State_type.e_AiType_run_left||
            play_cur_state == e_play_State_type.e_AiType_walk_left||
            play_cur_state == e_play_State_type.e_AiType_jump_left||
            play_cur_state == e_play_State_type.e_AiType_xiadun_left)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                {
                    swords[i].Back();
                }
            }
            return;
        }


        if (play_cur_state == e_play_State_type.e_AiType_jump_right||
            play_cur_state == e_play_State_type.e_AiType_run_right||
            play_cur_state == e_play_State_type.e_AiType_walk_right||
            play_cur_state == e_play_State_type.e_AiType_xiadun_right)
        {
            for (int i = 0; i < swords.Length; i++)
            {
                if (swords != null && swords[i] != null)
                {
                    swords[i].Forward();
                }
            }
            return;
        }
    }
}
