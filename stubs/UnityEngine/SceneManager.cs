// Stands in for the Unity engine: UnityEngine.SceneManagement (scenes hold no objects here; loading one clears the old scene).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        static string sActive = "";

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.AddPending(op, () =>
            {
                if (mode == LoadSceneMode.Single) Engine.UnloadScene();
                sActive = sceneName;
                Time.levelLoadTime = Time.time;
            });
            return op;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// This runs at once, while Unity finishes a LoadScene call on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) Engine.UnloadScene();
            sActive = sceneName;
            Time.levelLoadTime = Time.time;
        }
    }
}
