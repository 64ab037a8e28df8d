// Stand-in for Unity's UnityEngine.Sprite (engine not available here): a blank placeholder.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
