// Stand-in for Unity's UnityEngine.Animator (engine not available here): there is no animation, so a trigger moves nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { }
    }
}
