// Stand-in for Unity's UnityEngine.WaitForFixedUpdate (engine not available here).
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
