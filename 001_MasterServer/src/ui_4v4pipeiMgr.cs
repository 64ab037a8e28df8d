/*
 * Holds the current 4v4 room shared with the waiting-room panel.
 */
using UnityEngine;
using MasterServer;

public class ui_4v4pipeiMgr
{
    public static _4v4RoomInfo m_roominfo;
}
