// Stand-in for Unity's UnityEngine.RuntimePlatform (engine not available here).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
}
