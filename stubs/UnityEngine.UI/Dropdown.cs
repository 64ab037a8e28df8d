// Stand-in for UnityEngine.UI.Dropdown (Unity UI package): a plain holder of the options and the chosen one; setting a new value shows its text in captionText and raises onValueChanged as in Unity.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        int m_Value;

        public Text captionText;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

        public int value
        {
            get { return m_Value; }
            set
            {
                // As in Unity: nothing happens when it does not change or there are no options; else kept within the options.
                if (value == m_Value || options.Count == 0) return;
                m_Value = value < 0 ? 0 : value > options.Count - 1 ? options.Count - 1 : value;
                if (captionText != null) captionText.text = options[m_Value].text;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
