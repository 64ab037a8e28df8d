/*
 * Shows a chat bubble on the UI canvas that follows a player's hip and hides itself after a delay.
 * ShowSelfChat creates the bubble from a Resources prefab the first time, then sets its text and
 * shows it. Update moves the bubble every frame to the screen point _offset units above the hip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowChat : MonoBehaviour
{
    public GameObject chatUI;
    public Transform _CharactorTrans;
    public float _offset=6f;
    public float time=2f;

    // Use this for initialization
    void Start()
    {
        // Overwrites any transform assigned in the Inspector; the hip is found by path under this
        // object, and Update relies on that lookup having found it.
        _CharactorTrans = transform.Find("Rigidbodies/Hip");
    }

    public void ShowSelfChat(string str)
    {
        if(chatUI == null)
        {
            chatUI = Instantiate(Resources.Load<GameObject>("Prefabs/UI/ChatUI"));
            GameObject canvasUI = GameObject.Find("Canvas");
            chatUI.transform.SetParent(canvasUI.transform);
            int childCount = canvasUI.transform.childCount;
            // After SetParent the bubble is the last child, so childCount - 2 places it just
            // before the previous last child, which stays drawn on top. For example, with four
            // children already present the count becomes five and the bubble moves to index 3.
            chatUI.transform.SetSiblingIndex(childCount - 2);
        }
        chatUI.GetComponentInChildren<Text>().text = str;
        chatUI.SetActive(true);
        // Each call schedules a hide after time seconds, and earlier schedules are
        // cancelled.
        CancelInvoke("EnableUI");
        Invoke("EnableUI", time);
    }

    // Update is called once per frame
    void Update()
    {
        if (chatUI == null)
        {
            return;
        }

        // The bubble keeps following the hip even while it is hidden, once it exists.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(_CharactorTrans.transform.position + new Vector3(0, _offset, 0));
        chatUI.transform.position = screenPos;
    }

    void EnableUI() {
        chatUI.SetActive(false);
    }
}
