// Stand-in for UnityEngine.Purchasing.IDs (Unity IAP): a plain map from store name to the product's id in that store.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> m_dic = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) m_dic[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_dic.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
