/*
 * Short-lived chat notice that shows a friend's name and message and destroys itself two seconds
 * after Start. SetFriend stores the id and name. A click opens the chat window for that friend; if
 * one is already open, it is closed and reopened 0.1 s later through a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
 
public class ui_liaotiantishi : MonoBehaviour 
{
    private string id;
    private string Name;
    private Button btn;

    void Start()
    {
        StartCoroutine(Startfade());

        btn = GetComponent<Button>();

        btn.onClick.AddListener(onClick);
    }

    void dgfade()
    {
        Destroy(gameObject);
    }

    IEnumerator Startfade()
    {
        yield return new WaitForSeconds(2f);
        dgfade();
    }   

    private void onClick()
    {
        if(ui_chat.getMe()!=null)
        {
            ui_chat.ShowOrHide(false);
               StartCoroutine(Show());
        }
        else
           {
               ui_chat.ShowOrHide(true);
               // Calls getMe right after showing, so this needs showUI to push the context at
               // once.
               ui_chat.getMe().SetFriendData(id, Name);
           }
    }

    IEnumerator Show()
    {
        yield return new WaitForSeconds(0.1f);
        ui_chat.ShowOrHide(true);
        ui_chat.getMe().SetFriendData(id, Name);
    }

    public void SetFriend(string _id,string _name,string _content)
    {
        id = _id;
        Name = _name;
        transform.Find("Name").GetComponent<Text>().text = _name;
        transform.Find("content").GetComponent<Text>().text = _content;
    }
}
