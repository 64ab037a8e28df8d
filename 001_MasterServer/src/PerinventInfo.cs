/*
 * One reward entry whose id is the invite count it requires. It shows progress toward that count
 * and enables its exchange button once the count is reached. Clicking sends the claim request with
 * id.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;
using MasterServer;
public class PerinventInfo : MonoBehaviour
{
    Text _text;
    Button _btn;
    Text _t;

    bool flag = false;
    public int id = 0;
    void Start()
    {
        _text = transform.Find("inventcount/info").GetComponent<Text>();
        _btn = transform.Find("exchange").GetComponent<Button>();
        _t = transform.Find("exchange/Text").GetComponent<Text>();
        _btn.onClick.AddListener(onclick);
    }
    public void SetInfo(int inventcount)
    {
        // Integer division, so id must be nonzero; e.g. id 5 and 12 invites give 2, showing "5"
        // with the button enabled, while 3 invites give 0, showing "3" with it disabled.
        int exchangeNum = inventcount / id;
        _text.text = exchangeNum > 0 ? id.ToString() : inventcount.ToString();
        _btn.interactable = exchangeNum == 0 ? false : true;
    }

    public void SetdBtnActive(bool _flag)
    {
        if(_btn.interactable)
        {
            _btn.interactable = _flag;
        }
        else
        {
            _btn.interactable = false;
        }
    }
    void onclick()
    {
        inviteOfgetAward.getMe().send(id);
    }
}
