/*
 * Plain data record for a proxy endpoint: address, port, IPv6 flag, ping.
 */
using UnityEngine;

public class proxyipport
{
    public string ip;
    public int port;
    public bool isipv6;
    public int ping = 10;
}
