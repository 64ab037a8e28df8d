/*
 * Asks the master server to unregister this room once the room is empty and at least 14400 seconds
 * (60*240) have accumulated.
 */
using UnityEngine;

public class closeServer
{
    float overTime = 0;
    public closeServer()
    {

    }

    public void Update()
    {
        overTime += Time.deltaTime;
        int count = PSERVER.pServerRoomMgr.getMe().getPlayerNum();
        if (count > 0)
        {
            return;
        }
        if (overTime > 60*240)
        {
            // Stepping back 20 seconds makes the request repeat about every 20 seconds while the
            // room stays empty.
            overTime -= 20;

            MasterServer.roomServerUnRegRoom.getMe().send(Singleton<ServerMgr>.getMe().m_ServerId.ToString(), "" + Singleton<ServerMgr>.getMe().m_roomId);
		}
    }

    public static void quit()
    {
        Application.Quit();
	}
}
