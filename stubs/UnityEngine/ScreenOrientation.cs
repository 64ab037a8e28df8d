// Stand-in for Unity's UnityEngine.ScreenOrientation (engine not available here).
namespace UnityEngine
{
    public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }
}
