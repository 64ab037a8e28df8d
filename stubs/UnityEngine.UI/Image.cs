// Stand-in for UnityEngine.UI.Image (Unity UI package): a plain holder of the sprite and fill amount; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        // As in Unity, kept between 0 and 1.
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }
}
