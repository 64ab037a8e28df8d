/*
 * A trigger that opens the skin UI once colliders carrying Hip have stayed inside for 0.5 seconds
 * in total. The static flag2 stops it opening again until a Hip leaves, which also resets the
 * timer. skinBackBtn clears flag2 as well.
 */
using UnityEngine;
class creatskinlist : MonoBehaviour
{
    float timer;
    public static bool flag2 = true;
    bool flag = true;
    float time = 0.5f;
    void OnTriggerEnter(Collider other)
    {
        try
        {
            Hip hipTz1 = other.GetComponent<Hip>();
            if (hipTz1 == null || flag == false) return;
            flag = false;
        }
        catch (System.Exception)
        {
            return;
        }

    }
    void OnTriggerStay(Collider col)
    {
        Hip hipTz1 = col.GetComponent<Hip>();
        if (hipTz1 == null) return;

        timer += Time.deltaTime;

        if (timer >= time && flag2)
        {
            ui_Skin.ShowOrHide(true);
            flag2 = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        Hip hipTz1 = col.GetComponent<Hip>();
        if (hipTz1 == null) return;
        flag = true;
        flag2 = true;
        timer = 0;
    }
}
