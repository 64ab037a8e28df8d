/*
 * Chat window for one friend. SetFriendData stores the friend's id and name and shows the name. It
 * replays the stored history from ChatContentManager as type 1 bubbles, so nothing scrolls per
 * message, and then scrolls once by the message count. Send passes non-empty input and the friend
 * id to FriendChat and clears the field. AddGrid defaults to type 0 for messages that should
 * scroll.
 */
using UnityEngine;
using UnityEngine.UI;
using MasterServer;
using System.Collections.Generic;
public class ui_chat : BaseUI 
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Chat");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    public ReloadingRoomAnimate _ReloadingRoomAnimate;
    public InputField input;
    public Button SendChatBtn;
    public Button close;
    public ChatScroll ChatScroll;
    public Text Name;

    public string friendDataid;
    string friendDataName;


    public  static void ShowOrHide(bool flag)
    {
        if (flag)
        {
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        }
        else
        {
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);
        }
    }

    public static ui_chat getMe()
    {
        // Null unless the chat context is on the context stack, so callers must check.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {

            return null;
        }
        GameObject go = UIManager.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_chat ui = go.GetComponent<ui_chat>();
        return ui;
    }

    public void SetFriendData(string id,string name)
    {
        friendDataid = id;
        friendDataName = name;
        Name.text = name;
        List<chatContent> map = ChatContentManager.getMe().GetChatContent(id);
        showContent(map);
    }

    void showContent(List<chatContent> buff)
    {
        // Null means no history for this id, so nothing is drawn or scrolled.
        if (buff == null) {
            return;
        }
        for (int i = 0; i < buff.Count; i++)
        {
            AddGrid(buff[i].content, buff[i].isself,1);
        }
        ChatScroll.MoveMuticle(buff.Count);
    }
    
    void Start()
    {

        SendChatBtn.onClick.AddListener(Send);
        close.onClick.AddListener(onclose);
    }

    public void AddGrid(string str, bool isself,int type=0)
    {
        ChatScroll.AddChatPrefab(str, isself, type);
    }

    void onclose()
    {
        ShowOrHide(false);
    }

    void Send()
    {
        if (string.IsNullOrEmpty(input.text))
        {
            return;
        }

        // The sent text is not added to the list here; the field is cleared right after sending.
        FriendChat.getMe().send(friendDataid, input.text);
        input.text = string.Empty;
    }
}
