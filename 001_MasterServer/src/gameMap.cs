/*
 * Keeps a key list beside a dictionary, so entries can be read by position in insertion order as
 * well as by key. Every write touches both containers, so the list and the map always hold the
 * same keys. Removing a key is linear in Count, because the list has to search for it.
 */
using System.Collections.Generic;

/// <summary>
/// 有序字典：按加入顺序用下标遍历（消息管理器每帧按下标走一遍）。
/// Remove 后后面的项前移；AddOrReplace 已有的键保持原位置只换值，新键放到最后。
/// </summary>
public class gameMap<K, V>
{
    List<K> m_keys = new List<K>();
    Dictionary<K, V> m_map = new Dictionary<K, V>();

    public int Count
    {
        get { return m_keys.Count; }
    }

    // 键已存在时同 Dictionary.Add 抛出异常
    public void Add(K key, V value)
    {
        m_map.Add(key, value);
        m_keys.Add(key);
    }

    public void AddOrReplace(K key, V value)
    {
        if (!m_map.ContainsKey(key))
        {
            m_keys.Add(key);
        }
        m_map[key] = value;
    }

    public void Remove(K key)
    {
        // The list is only touched when the map really held the key, so a missing key leaves both
        // unchanged.
        if (m_map.Remove(key))
        {
            m_keys.Remove(key);
        }
    }

    public void Clear()
    {
        m_keys.Clear();
        m_map.Clear();
    }

    public bool ContainsKey(K key)
    {
        return m_map.ContainsKey(key);
    }

    public bool TryGetValue(K key, out V value)
    {
        return m_map.TryGetValue(key, out value);
    }

    // 没有该键时返回默认值（null）
    public V getDataByKey(K key)
    {
        V value;
        m_map.TryGetValue(key, out value);
        return value;
    }

    public V getDataByIndex(int index)
    {
        // The index must be in 0..Count-1, or the list throws ArgumentOutOfRangeException.
        return m_map[m_keys[index]];
    }

    public K getKeyByIndex(int index)
    {
        return m_keys[index];
    }
}
