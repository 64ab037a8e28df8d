/*
 * An internal subclass of PC_roomUIMgr that adds nothing except an empty constructor.
 */
using UnityEngine;
using UnityEngine.UI;

#region  私有类

internal class roomUIMgr : PC_roomUIMgr
{
    
    public roomUIMgr()
    {
        
    }
}

#endregion
