// Stand-in for UnityEngine.CanvasGroup (Unity engine, UI module): a plain holder of the group's alpha and raycast flag; nothing is drawn.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool blocksRaycasts { get; set; } = true;
    }
}
