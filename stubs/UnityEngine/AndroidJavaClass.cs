// Stand-in for Unity's UnityEngine.AndroidJavaClass (engine not available here).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
