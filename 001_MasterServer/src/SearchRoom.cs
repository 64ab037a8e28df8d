/*
 * Wires EnterRoomBtn to show a searching status, then passes the text of both input fields to
 * LoginServerMgr.findConnectRoom.
 */
using UnityEngine;
using UnityEngine.UI;

class SearchRoom : MonoBehaviour
{

    public InputField roomNameField;
    public InputField passwordField; 
    public Button EnterRoomBtn;

    void Start()
    {
        EnterRoomBtn.onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        ui_netConnecting.setString("搜索该房间中...");
        LoginServerMgr.getMe().findConnectRoom(roomNameField.text, passwordField.text);
    }

}
