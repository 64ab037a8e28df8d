// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (engine not available here):
// scenes have no content here; loading one destroys what is not DontDestroyOnLoad at once and raises sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        static Scene s_active = new Scene("");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => s_active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene(sceneName);
            if (mode == LoadSceneMode.Single)
            {
                EngineLoop.DestroyScene(false);
                s_active = scene;
            }
            sceneLoaded?.Invoke(scene, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode); return new AsyncOperation(); }

        internal static void ResetState() { s_active = new Scene(""); sceneLoaded = null; }
    }
}
