/*
 * Pressing T sends an ICMP echo to a fixed host and logs whether it replied.
 */
using UnityEngine;

class pingText : MonoBehaviour
{

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            bool alive = false;
            //127.0.0.1 代表本机
            System.Net.NetworkInformation.PingReply pr;
            using (System.Net.NetworkInformation.Ping p = new System.Net.NetworkInformation.Ping())
            {
                pr = p.Send("192.168.2.125");
            }
            if (pr.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                alive = true;
                Debug.Log("当前在线，已ping通！");
            }
            else
            {
                Debug.Log("不在线，ping不通！");
            }
        }
    }
}
