using System.Collections.Generic;

/// <summary>
/// Dictionary 的扩展：AddOrReplace 有则替换，无则加入。
/// </summary>
public static class DictionaryExtension
{
    public static void AddOrReplace<K, V>(this Dictionary<K, V> dic, K key, V value)
    {
        dic[key] = value;
    }
}
