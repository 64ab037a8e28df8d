// Stand-in for TalkingDataPlugin (TalkingData analytics plug-in): records each call in Calls and does nothing else.
using System.Collections.Generic;

public static class TalkingDataPlugin
{
    public static readonly List<string> Calls = new List<string>();

    /// <summary>
    /// Starts no session and sends nothing, unlike the plug-in, which starts analytics with this
    /// app key.
    /// </summary>
    public static void SessionStarted(string appKey, string channelId) { Calls.Add("SessionStarted(" + appKey + "," + channelId + ")"); }
    public static void SessionStoped() { Calls.Add("SessionStoped()"); }
    public static void SetExceptionReportEnabled(bool enable) { Calls.Add("SetExceptionReportEnabled(" + enable + ")"); }
    public static void OnLogin(string accountId, TalkingDataAccountType type, string name) { Calls.Add("OnLogin(" + accountId + "," + type + "," + name + ")"); }
    public static void TrackEventWithLabel(string eventId, string eventLabel) { Calls.Add("TrackEventWithLabel(" + eventId + "," + eventLabel + ")"); }
    public static void OnPlaceOrder(string accountId, TalkingDataOrder order) { Calls.Add("OnPlaceOrder(" + accountId + "," + order.orderId + ")"); }
}
