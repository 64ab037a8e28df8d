/*
 * Lazily created singleton whose private init, loop and shutdown have empty bodies, so getMe only
 * creates and returns the instance.
 */
using Lidgren.Network;
using System.Runtime.CompilerServices;
using UnityEngine;

internal class connectNewRoom
{
    private static connectNewRoom g_pClientMgr = null;
    private bool m_connectingnewroom = true;

    public connectNewRoom()
    {
    }
    public static connectNewRoom getMe()
    {
        if (g_pClientMgr == null)
        {
            g_pClientMgr = new connectNewRoom();
        }
        return g_pClientMgr;
    }
    private void init()
    {
    }
    private void loop(float t)
    {
    }
    private void shutdown()
    {
    }
}
