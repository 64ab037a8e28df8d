/*
 * Lazily created singleton that keeps chat messages in lists keyed by a string id; ui_chat passes
 * the friend id. AddContent appends to the id's list and creates the list on first use.
 * GetChatContent returns that same list sorted by time, or null for an unknown id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatContentManager {

    private static ChatContentManager _instance;

    private  Dictionary<string, List<chatContent>> map = new Dictionary<string, List<chatContent>>();

    public static ChatContentManager getMe()
    {
        if (_instance == null)
            _instance = new ChatContentManager();
        return ChatContentManager._instance;

    }

    public void AddContent(string str,chatContent content)
    {
        if(!map.ContainsKey(str))
        {
            List<chatContent> m_map = new List<chatContent>();
            map.Add(str, m_map);
            m_map.Add(content);
        }
        else if(map.ContainsKey(str))
        {
            List<chatContent> m_map = map[str];
            m_map.Add(content);
        }  
    }

    
      
    public List<chatContent> Sort(string id)
    {
        if(map.ContainsKey(id))
        {
            List<chatContent> buff=map[id];
            return sort(buff);
        }
        return null;
    }

       

    List<chatContent> sort(List<chatContent> lists)
    {
        // Sorts the stored list in place by ascending time, so callers get the live list held in
        // the map, not a copy; List.Sort is not stable, so messages with equal times may change
        // order.
        lists.Sort(delegate(chatContent a, chatContent b) 
        {
            return (int)(a.time.CompareTo(b.time));

        });
        return lists;
    }

    public List<chatContent> GetChatContent(string id)
    {
        if (map.ContainsKey(id))
        {
            return Sort(id);
        }
        return null;
    }

}
