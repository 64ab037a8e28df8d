using UnityEngine;
internal class pClientTest : MonoBehaviour
{
    void Start()
    {
        pClientMgr.getMe().connectPServer("127.0.0.1", 4005, "127.0.0.1", 4005);
    }
    void Update()
    {
    }
}
