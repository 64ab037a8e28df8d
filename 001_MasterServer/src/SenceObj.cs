/*
 * A scene object tagged with a type and a uuid. When destroyed, it removes itself from
 * SenceObjManager's uuid map.
 */
using UnityEngine;

public class SenceObj : MonoBehaviour
{
    public E_SenceObjType m_SenceObjType;
    [HideInInspector]
    public long m_uuid = -1;

    void OnDestroy()
    {
        Singleton<SenceObjManager>.getMe().DeleteSenceObj(this);
    }
	
}
