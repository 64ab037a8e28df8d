// Stand-in for Unity's UnityEngine.SceneManagement.Scene (engine not available here).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }
}
