/*
 * Provides a lazily created shared instance through getMe; its constructor and init hold no code
 * and it keeps no other state.
 */
using MSCommon;
using PSERVER;

namespace PSERVER
{
    class pServerPlayMoveMgr
    {
        static pServerPlayMoveMgr g_logMgr = null;
        public pServerPlayMoveMgr()
        {

        }
        public static pServerPlayMoveMgr getMe()
        {
            if (g_logMgr == null)
            {
                g_logMgr = new pServerPlayMoveMgr();
            }
            return g_logMgr;
        }

        void init()
        {
           
        }
    }
}
