/*
 * Trigger zone that opens the room list once an object carrying Hip has stayed inside for 0.5 s.
 * ClickFlag is static, so every instance shares it. After the list opens, no zone opens it again
 * until an enter or exit resets the flag.
 */
using System;
using UnityEngine;
using MasterServer;

public class Open4v4UI : MonoBehaviour
{

    private float timer = 0;//计时
    private bool flag = true;

    private float time =0.5f;//计时到0.5秒

    void OnTriggerEnter(Collider other)
    {
        try
        {
            // ClickFlag is reset even when the entering collider has no Hip.
            ClickFlag = true;
            Hip tankUtil = other.GetComponent<Hip>();

            if (tankUtil == null || !flag)
            {
                return;
            }
            flag = false;
        }
        catch (Exception)
        {
        }
    }

    void OnTriggerStay(Collider col)
    {
        Hip tankUtil = col.GetComponent<Hip>();
        if (tankUtil == null)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer >= time && ClickFlag)
        {
            OpenRoomList();
            ClickFlag = false;
        }

    }
    private static bool ClickFlag = true;
   
    void OnTriggerExit(Collider col)
    {

        Hip tankUtil = col.GetComponent<Hip>();

        if (tankUtil == null)
        {
            return;
        }

        flag = true;
        ClickFlag = true;

        timer = 0;// 计时器清0
    }
    void OpenRoomList()
    {
        // CanUseTili(10) gates opening; when it fails, message box text is set instead.
        if (!Account.getMe().CanUseTili(10))
        {
            ui_messageBox2.getMe().setString("体力不足！");
        }
        else
        {
            ui_4v4RoomList.ShowOrHide(true);
        }

    }

}
