// Stand-in for UnityEngine.UI.Text (Unity UI package): a plain holder of the shown string; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;

        // As in Unity, null is kept as the empty string.
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
    }
}
