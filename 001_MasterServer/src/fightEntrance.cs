/*
 * When a collider tagged Player enters this trigger, opens the room list window after one second.
 * Each entry starts its own delayed open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
class fightEntrance: MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            StartCoroutine("showUI");
        }

    }
    IEnumerator showUI() 
    {
        yield return new WaitForSeconds(1f);
        ui_roomlist.ShowOrHide(true);
    }
    
}
