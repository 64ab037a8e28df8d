// Stand-in for cn.sharesdk.unity3d.ShareSDK (ShareSDK plug-in): records each share in Shares and does nothing else; shareHandler is never called.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public event EventHandler shareHandler;

        public readonly List<KeyValuePair<PlatformType, ShareContent>> Shares = new List<KeyValuePair<PlatformType, ShareContent>>();

        // The request id, as the plug-in returns it: the count of requests made.
        public int ShareContent(PlatformType platform, ShareContent content)
        {
            Shares.Add(new KeyValuePair<PlatformType, ShareContent>(platform, content));
            return Shares.Count;
        }
    }
}
