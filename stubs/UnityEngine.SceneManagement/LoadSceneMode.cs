// Stand-in for Unity's UnityEngine.SceneManagement.LoadSceneMode (engine not available here).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }
}
