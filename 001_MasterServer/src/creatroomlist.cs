/*
 * Opens the room list once a collider carrying a Hip has stayed in this trigger for 0.5 seconds,
 * if Account allows CanUseTili(1); otherwise a message box appears. flag2 is static and shared
 * with ui_roomlist, whose Escape handler clears it. After that the list does not reopen until a
 * collider enters or the Hip exits.
 */
using UnityEngine;
using System;

class creatroomlist : MonoBehaviour
{
    float timer;
    bool flag = true;
    float time = 0.5f;

    public static bool flag2 = true;

    void OnTriggerEnter(Collider other)
    {
        try
        {
            flag2 = true;
            Hip hip = other.GetComponent<Hip>();
            if (hip == null || !flag)
                return;

            flag = false;
        }
        catch (Exception)
        {
        }
    }

    void OnTriggerStay(Collider col)
    {
        Hip hip = col.GetComponent<Hip>();
        if (hip == null)
            return;

        timer += Time.deltaTime;
        // The timer keeps adding up while a Hip stays inside and is reset on exit. flag2 makes
        // this fire only once per stay.
        if (timer >= time && flag2)
        {
            OpenRoomList();
            flag2 = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        Hip hip = col.GetComponent<Hip>();
        if (hip == null)
            return;

        flag = true;
        flag2 = true;
        timer = 0f;
    }

    void OpenRoomList()
    {
        if (!Account.getMe().CanUseTili(1))
        {
            ui_messageBox2.getMe().setString("体力不足！");
        }
        else
        {
            ui_roomlist.ShowOrHide(true);
        }
    }
}
