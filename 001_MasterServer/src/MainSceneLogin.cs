/*
 * Shows the main scene panel on Start and keeps static lists of rooms, player settle info and
 * tutorial data. Any code can read these lists without holding this component. The Parse methods
 * each read a JSON file from StreamingAssets with IOHelper, map it with LitJson, and replace the
 * matching static. For friend data, the target is BufferFriend's list. Update only fetches the
 * local player lazily.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

class MainSceneLogin : MonoBehaviour 
{
    private void Start()
	{
        ui_MainScene.ShowOrHide(true);
	}

    /// <summary>
    /// These statics are replaced, not appended to, by the Parse methods. They start empty, and
    /// tutorialDatas starts as five null slots.
    /// </summary>
    public static List<roomInfo> m_roomlists = new List<roomInfo>();
    public static List<PlayerSettleInfo> m_playerinfo= new List<PlayerSettleInfo>();
    public static TutorialData[] tutorialDatas = new TutorialData[5];
    public Button inventui;
    public Button inventbox;

    public Slider _slider;

	private void oninventuiclick()
	{
        ui_InvitePrize.ShowOrHide(true);
    }

    private void oninventboxclick()
    {
        ui_inputinventbox.ShowOrHide(true);
    }
    

    void Update()
    {
            // The lookup retries every frame until PlayerMgr returns a player, then stops.
            if (player == null)
                player = Singleton<PlayerMgr>.getMe().getMyselfPlayer();

            if (Input.GetKeyDown(KeyCode.K))
            {
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
            }

            if (Input.GetKeyDown(KeyCode.L))
            {
            }

    }

    private void ParseRoomDatas()
    {
        // The file path is built from Application.streamingAssetsPath. The result is assigned
        // whole, so a JSON array of any length replaces the list.
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/roomlistData.json");

        List<roomInfo> HeroData = JsonMapper.ToObject<List<roomInfo>>(json);

        m_roomlists = HeroData;
    }

    private void ParsePlayerInfoDatas()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/playerData.json");
        List<PlayerSettleInfo> HeroData = JsonMapper.ToObject<List<PlayerSettleInfo>>(json);

        m_playerinfo = HeroData;
    }

    private void ParseTutorialData()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/TutorialData.json");
        TutorialData[] Data = JsonMapper.ToObject<TutorialData[]>(json);

        tutorialDatas = Data;
    }

    private void ParseFriendData()
    {
        string json = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/friendData.json");
        List<FriendData> HeroData = JsonMapper.ToObject<List<FriendData>>(json);

        // Friend data goes straight into BufferFriend rather than a static of this class.
        BufferFriend.getMe().FriendLists = HeroData;
    }

    public player player;
}
