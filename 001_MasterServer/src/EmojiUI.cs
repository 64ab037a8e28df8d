/*
 * Builds an id-to-prefab table from every child EmojiShowBtn and then hides its own object.
 * ShowEmoji clones the prefab for an id onto the UI canvas and hands it the player id to follow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EmojiUI : MonoBehaviour
{
    public Dictionary<int, EmojiObj> m_EmojiDic = new Dictionary<int, EmojiObj>();
    void Start()
    {
        EmojiShowBtn[] botns = GetComponentsInChildren<EmojiShowBtn>();
        for(int i=0;i< botns.Length;i++)
        {
            // Dictionary.Add throws if two child buttons share an emoji id.
            m_EmojiDic.Add(botns[i].m_EmojiID, botns[i].m_EmojiObj);
        }
		gameObject.SetActive(false);
    }

    public void ShowEmoji(int id,int playerid)
    {
        // The indexer throws KeyNotFoundException for an id not in the table; the null check only
        // covers a button whose prefab slot is empty.
        EmojiObj obj = m_EmojiDic[id];
        if (obj == null)
        {
            return;
        }
        var go= Instantiate(obj);
        go.transform.SetParent(Singleton<UIManager>.getMe().Canvas);
        go.transform.localScale = new Vector3(1, 1, 1);
        go.SetPlayerid(playerid);
    }
}
