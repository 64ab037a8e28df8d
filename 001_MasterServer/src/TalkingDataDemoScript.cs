/*
 * Starts a TalkingData analytics session when the app launches and ends it when the app quits.
 */
using UnityEngine;

public class TalkingDataDemoScript : MonoBehaviour 
{
    private const string APPKEY = "YOUR_TALKINGDATA_APP_KEY";
    private const string CHANNELID = "IOSAppStore";

	// Use this for initialization
	void Start () 
    {
        Debug.Log("TalkingDatastart...!!!!!!!!!!");
        // Exception reporting is switched on before the session starts, so it is active from the
        // beginning.
        TalkingDataPlugin.SetExceptionReportEnabled(true);
        TalkingDataPlugin.SessionStarted(APPKEY, CHANNELID);
	}


    void OnApplicationQuit()
    {
        TalkingDataPlugin.SessionStoped();
    }
	
}
