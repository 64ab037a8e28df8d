/*
 * A per-instance singleton with init, loop, 30 ms loop and shutdown hooks, all currently empty;
 * getMe creates the single instance on first call.
 */
using UnityEngine;

namespace Assets.Scripts.Manager
{
    class xingnengMgr
    {
        static xingnengMgr g_logMgr;

        public xingnengMgr()
        { }

        public static xingnengMgr getMe()
        {
            if (g_logMgr == null)
            {
                g_logMgr = new xingnengMgr();
            }
            return g_logMgr;
        }

        public void init()
        {
        }

        public void loop()
        {
        }

        public void loop_30ms()
        {
        }

        public void shutdown()
        {
        }
    }
}
