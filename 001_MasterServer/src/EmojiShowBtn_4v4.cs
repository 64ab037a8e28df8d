/*
 * Emoji buttons send their ID to the server and close their panel shortly after. EmojiUI_4v4 maps
 * each child button's ID to its prefab, then spawns that prefab on the UI canvas for a given
 * player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmojiShowBtn_4v4 : MonoBehaviour
{
    public int m_EmojiID;
    public EmojiObj m_EmojiObj;

    private Button m_btn;

    private void Start()
    {
        m_btn = GetComponent<Button>();
        m_btn.onClick.AddListener(Onclick);
    }

    private void Onclick()
    {
        M4v4ClienntMsgSendEmoji.getMe().SendEmoji(m_EmojiID);
        // A one-shot timer hides the panel two levels up 0.2 s later rather than at once.
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(()=> {
            transform.parent.parent.gameObject.SetActive(false);
        }), 0.2f, 1);

    }
}


public class EmojiUI_4v4 : MonoBehaviour
{
    public Dictionary<int, EmojiObj> m_EmojiDic = new Dictionary<int, EmojiObj>();

    private void Start()
    {
        EmojiShowBtn_4v4[] _btns = GetComponentsInChildren<EmojiShowBtn_4v4>();

        for (int i = 0; i < _btns.Length; i++)
        {
            // Dictionary.Add throws if two child buttons share an m_EmojiID.
            m_EmojiDic.Add(_btns[i].m_EmojiID, _btns[i].m_EmojiObj);
        }
    }
    /// <summary>
    /// 展示玩家的头上
    /// </summary>
    /// <param name="id"></param>
    /// <param name="playerid"></param>
    public void ShowEmoji(int id,int playerid)
    {
        // The indexer throws for an ID that was not registered in Start. The null check below only
        // catches a registered entry whose prefab is unset.
        EmojiObj _emojiObj = m_EmojiDic[id];

        if (_emojiObj == null)
        {
            return;
        }
        //实例化这个预制体
        EmojiObj _emojiObjIns = GameObject.Instantiate(_emojiObj);

        _emojiObjIns.transform.SetParent(Singleton<UIManager>.getMe().Canvas);
        _emojiObjIns.transform.localScale = new Vector3(1, 1, 1);

        _emojiObjIns.SetPlayerid(playerid); 

     
    }
    
}
