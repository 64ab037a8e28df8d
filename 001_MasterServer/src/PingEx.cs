/*
 * Once battle starts, a client schedules a repeating ping to the server, and the reply text is
 * kept for on-screen display. Start does not check the mode itself: it hands Send to a timer, and
 * Send then acts on the current game mode.
 */
using UnityEngine;

public class PingEx : Singleton<PingEx> {
    public GUIStyle style = new GUIStyle();
    public static string ping;

    void Start() {
        style.fontSize = 50;
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() => {
            this.Send();
        }), 4f, 1);
    }

    void Send() {
        GameMode gamemode = Singleton<xj_GameManager>.getMe().GetMode();
        switch (gamemode) {
            case GameMode.Home: {
                    // Destroy(this) removes only this component and leaves its GameObject in
                    // place.
                    Destroy(this);
                }
                break;
            case GameMode.DaLuanDou: {
                    // The server never pings itself. Modes other than these two fall through and
                    // do nothing.
                    if (CommonConstants.isServer) {
                        return;
                    }
                    Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() => {
                        pClientMsgPing.getMe().SendPingToPServer();
                    }), 1, -1);
                }
                break;
        }
    }
    /// <summary>
    /// The value is kept in a static field, so readers need no instance.
    /// </summary>
    public void SetPing(string str) {
        ping = str;
    }
}
