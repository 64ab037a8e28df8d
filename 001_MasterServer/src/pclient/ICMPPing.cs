/*
 * Times one TCP connect to a proxy on a background task and hands the milliseconds back on Unity's
 * main thread. CreatePing makes a GameObject that survives scene loads, puts this component on it
 * and starts the task. Update polls that task every frame. Once the task completes, Update clears
 * the static slot, destroys the object and invokes the callback. A second CreatePing before the
 * first finishes replaces both static fields, while the earlier object keeps its own task and
 * callback.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

namespace pclient
{
    /// <summary>
    /// 中转服务器测速：一次测一个，计时一次到中转服务器的 TCP 连接（中转是 websocket 服务），
    /// 结果在主线程 Update 里回调（毫秒，失败或超时为 1000）
    /// </summary>
    public class ICMPPing : MonoBehaviour
    {
        public static proxyipport m_proxyipport;
        public static ICMPPing s_unityPing;     // 正在测的，测完置空
        const int TIMEOUT = 1000;
        Action<int> m_callback;
        Task<int> m_task;

        public static void CreatePing(proxyipport item, Action<int> callback)
        {
            m_proxyipport = item;
            GameObject go = new GameObject("ICMPPing");
            DontDestroyOnLoad(go);
            s_unityPing = go.AddComponent<ICMPPing>();
            s_unityPing.m_callback = callback;
            s_unityPing.m_task = Task.Run(() => ping(item.ip, item.port));
        }

        static async Task<int> ping(string ip, int port)
        {
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    Task connect = client.ConnectAsync(ip, port);
                    // Failure is either the delay finishing first or a faulted connect. Example: a
                    // connect that would take 1200 ms returns 1000.
                    if (await Task.WhenAny(connect, Task.Delay(TIMEOUT)) != connect || connect.IsFaulted)
                    {
                        return TIMEOUT;
                    }
                }
            }
            catch (Exception)
            {
                return TIMEOUT;
            }
            // Clamped, so results run from 0 to 1000, and 1000 means slow and failed alike.
            return Math.Min((int)sw.ElapsedMilliseconds, TIMEOUT);
        }

        void Update()
        {
            if (m_task == null || !m_task.IsCompleted)
            {
                return;
            }
            int ms = m_task.Result;
            m_task = null;
            // The slot is cleared before the callback runs, so a callback that calls CreatePing
            // again sets a fresh slot that stays set.
            s_unityPing = null;
            Destroy(gameObject);
            if (m_callback != null)
            {
                m_callback(ms);
            }
        }
    }
}
