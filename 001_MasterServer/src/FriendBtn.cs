using UnityEngine;
using UnityEngine.UI;

public class FriendBtn : MonoBehaviour
{
    public Button friendBtn;

    private bool flag = false;
    // Use this for initialization
    void Start()
    {
        friendBtn.onClick.AddListener(onclick);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void onclick()
    {
        UI_Friend.ShowOrHide(true);
        MasterServer.updateFriendList.getMe().send();
    }
}
