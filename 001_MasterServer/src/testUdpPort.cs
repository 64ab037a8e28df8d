/*
 * Reports whether a port number is in use by comparing it with the machine's active TCP and UDP listeners.
 * It returns true on the first match and false if no listener uses that port.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

class testUdpPort
{

    public testUdpPort()
    {
    }
    public static bool UdpServer(int port)
    {
        bool used = false;

        IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
        IPEndPoint[] listeners = ipGlobalProperties.GetActiveTcpListeners().Concat(ipGlobalProperties.GetActiveUdpListeners()).ToArray();
        for (int i = 0; i < listeners.Length; i++)
        {
            if (listeners[i].Port == port)
            {
                used = true;
                break;
            }
        }
        return used;

    }
}
