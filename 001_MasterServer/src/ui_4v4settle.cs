/*
 * Shows the 4v4 match result. Update4v4Settle writes both team scores, fills the player rows and
 * turns on the local player's win, loss or draw banner. Update runs a countdown on unscaled time
 * and disables the rematch button once it runs out. The two buttons either go home with a rematch
 * request, or send an exit message and go home. roomid must be set before either button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_4v4settle : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/4v4/ui_4v4settle");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public Image WinImg, Lostimg, Darwimg;

    public Button backTohome, again;
    public Text lanScore, hongScore,showtime;

    public settle_4v4Player[] bluePlayers;
    public settle_4v4Player[] redPlayers;
    public int roomid;

    /// <summary>
    /// Seconds left; Time.unscaledDeltaTime keeps it counting even while Time.timeScale is 0.
    /// </summary>
    float timer = 15;
    int time;

    public static void ShowOrHide(bool flag)
    {
        if (flag == true)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }
    public static ui_4v4settle getMe()
    {
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        if (obj == null) return null;
        ui_4v4settle _instance = obj.GetComponent<ui_4v4settle>();
        if (_instance == null) return null ;
        return _instance;
    }

    void Start()
    {
        backTohome.onClick.AddListener(backTohome_ONclick);
        again.onClick.AddListener(again_Onclick);
    }

    void Update()
    {
        timer -= Time.unscaledDeltaTime;
        // Adding 0.99 before the cast makes the display round up: timer 14.3 shows 15. The cast
        // truncates toward zero, so timer -1.5 still gives (int)(-0.51) = 0. time only goes
        // negative once timer reaches -1.99, about 17 seconds after start.
        time = (int)(timer+0.99f);
        if (time>=0)
        {
            showtime.text = "(" + time.ToString() + ")";
        }
        else if(time<0)
        {
            // This runs every frame after expiry, and nothing here re-enables the button.
            again.interactable = false;
        }
        
    }

    public void Update4v4Settle(List<settle_4v4> blueTeam, List<settle_4v4> redTeam, int _lanScore, int _hongScore)
    {
        lanScore.text = _lanScore.ToString();
        hongScore.text = _hongScore.ToString();
        // Row i shows entry i. Extra rows are hidden, and entries beyond the row count are not
        // displayed.
        SetTeamLists(bluePlayers, blueTeam);
       
        SetTeamLists(redPlayers, redTeam);
        // Blue entries come first, so in SetTag any index below blueCount belongs to a blue
        // player.
        List<settle_4v4> totallist = new List<settle_4v4>();
        totallist.AddRange(blueTeam);
        totallist.AddRange(redTeam);
        SetTag(totallist	,blueTeam.Count,_lanScore,_hongScore);
    }

    void SetTeamLists(settle_4v4Player[] teams, List<settle_4v4> teamLists)
    {
        for (int i = 0; i < teams.Length; i++)
        {
            if (i >= teamLists.Count)
            {
                teams[i].gameObject.SetActive(false);
                continue;
            }
            teams[i].gameObject.SetActive(true);
            teams[i].SetsettleData(teamLists[i]);
        }
    }

    void SetTag(List<settle_4v4> _lists, int blueCount, int _lanScore, int _redScore)
    {
        // mid is the last blue index: with 4 blue players mid is 3, so indices 0-3 are blue and 4
        // onward are red.
        int mid = blueCount - 1;
        for (int i = 0; i < _lists.Count; i++)
        {
            // Only rows matching the local account id choose a banner; if none match, no banner is
            // shown.
            if (!(Account.getMe().getPlayIdStr() == _lists[i].playerid))
            {
                continue;
            }
            // Equal scores give a draw for either team. Otherwise a blue player wins when blue
            // scores higher, and a red player wins when red scores higher.
            if (_lanScore == _redScore) 
            {
                Darwimg.gameObject.SetActive(true);
            }
            else if (i <= mid && _lanScore > _redScore)
            {
                WinImg.gameObject.SetActive(true);
            }
            else if (i <= mid && _lanScore < _redScore)
            {
                Lostimg.gameObject.SetActive(true);
            }
            else if (i > mid && _lanScore > _redScore)
            {
                Lostimg.gameObject.SetActive(true);
            }
            else if (i > mid && _lanScore < _redScore)
            {
                WinImg.gameObject.SetActive(true);
            }
        }
    }

    void again_Onclick()
    {
        // If CanUseTili(10) fails, GouMaiTili is called and the scene does not change.
        if (!Account.getMe().CanUseTili(10))
        {
            Account.getMe().GouMaiTili();
        }
        else
        {

            Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, () =>
            {
                // Shutdown and the rematch request run inside the callback handed to chanageScene,
                // not at click time.
                pClientMgr.getMe().shutdown(true);
                MasterServer._4v4zTryagain.getMe().send(roomid.ToString());
            });

        }
    }

    void backTohome_ONclick()
    {
        // The exit message is sent before the scene change, which is given no callback.
        MasterServer.msg4v4PlayExit.getMe().send(roomid.ToString());
        Singleton<ScenesMgr>.getMe().chanageScene("返回大厅", "Home", E_SceneType.e_home_scene, null);
    }
}
