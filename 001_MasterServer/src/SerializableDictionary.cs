/*
 * Lets Unity serialize a dictionary. Before serialization it copies the entries into two parallel
 * lists, and after deserialization it rebuilds the dictionary from those lists.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    private List<TKey> _keys = new List<TKey>();
    [SerializeField]
    private List<TValue> _values = new List<TValue>();

    public SerializableDictionary() { }

    public void OnBeforeSerialize()
    {
        _keys.Clear();
        _values.Clear();
        _keys.Capacity = this.Count;
        _values.Capacity = this.Count;

        foreach (var kvp in this)
        {
            _keys.Add(kvp.Key);
            _values.Add(kvp.Value);
        }
    }

    public void OnAfterDeserialize()
    {
        this.Clear();
        // If the lists differ in length, the extra unmatched items are dropped. A repeated key
        // makes Add throw.
        int len = Mathf.Min(_keys.Count, _values.Count);
        for (int i = 0; i < len; i++)
        {
            this.Add(_keys[i], _values[i]);
        }
    }
}
