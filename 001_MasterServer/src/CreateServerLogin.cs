/*
 * On Awake, initializes PSERVER.SystemInfoData and calls netloopDontdestroy.getMe() for its side
 * effects.
 */
using LitJson;
using UnityEngine;

public class CreateServerLogin : MonoBehaviour
{
    void Awake()
    {
        PSERVER.SystemInfoData.getMe().init();
        netloopDontdestroy.getMe();
    }
}
