// Stand-in for UnityEngine.UI.MaskableGraphic (Unity UI package): a plain base of Text and Image.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
