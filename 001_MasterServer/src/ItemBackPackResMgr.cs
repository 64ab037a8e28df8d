/*
 * Lazily created singleton with no other members; getMe creates the one instance on first call and
 * returns it after that.
 */
using UnityEngine;

public class ItemBackPackResMgr  
{
    static ItemBackPackResMgr instance;

    public static ItemBackPackResMgr getMe()
    {
        if (instance == null)
            instance = new ItemBackPackResMgr();
        return ItemBackPackResMgr.instance;
        
    }
}
