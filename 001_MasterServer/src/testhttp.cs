/*
 * Test hook that maps keys to login-server calls each frame: B creates a room named test, C exits,
 * D calls findConnectRoom with the room id held by pClientRoomMgr, E calls returnRoomList and F
 * calls pipei.
 */
using UnityEngine;
using System.Net.Sockets;

using PSERVER;
using Lidgren.Network;


public class testhttp : MonoBehaviour
{

    void Awake()
    {
    }
    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            LoginServerMgr.getMe().createRoom("test", string.Empty, string.Empty, 4,true);
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            LoginServerMgr.getMe().exit();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            LoginServerMgr.getMe().findConnectRoom(Singleton<pClientRoomMgr>.Instance.m_roomId, string.Empty);
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            LoginServerMgr.getMe().returnRoomList();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            LoginServerMgr.getMe().pipei();
        }
    }
}
