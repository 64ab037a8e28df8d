/*
 * A lazily created singleton that holds a map from portals to integer ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortalMgr
{
    static private PortalMgr g_itemData;


    public Dictionary<Portal, int> m_map = new Dictionary<Portal, int>();

    static public PortalMgr getMe()
    {
        if (g_itemData == null)
        {
            g_itemData = new PortalMgr();
        }
        return g_itemData;
    }





    /// <summary>
    /// Looks the portal up in the map passed in, not in m_map, and returns -1 when it is absent.
    /// </summary>
    public int TryGetId(Portal portal, Dictionary<Portal, int> map)
    {
        int bagood;
        if (map.TryGetValue(portal, out bagood))
        {
            return bagood;
        }

        return -1;
    }


}
