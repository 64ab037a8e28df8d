// Stand-in for UnityEngine.UI.Slider (Unity UI package): a plain holder of a value between 0 and 1 (Unity's default range); setting a new value raises onValueChanged as in Unity.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        float m_Value;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get { return m_Value; }
            set
            {
                value = value < 0f ? 0f : value > 1f ? 1f : value;
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
