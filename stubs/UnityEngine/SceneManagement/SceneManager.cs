// Stand-in for UnityEngine.SceneManagement: LoadScene unloads what was not kept with
// DontDestroyOnLoad and runs the builder the host registered for that name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;

        public string name
        {
            get { return sceneName; }
        }
    }

    public static class SceneManager
    {
        // Deferred to the end of the frame when called during one; at once otherwise.
        public static void LoadScene(string sceneName)
        {
            Runtime.LoadScene(sceneName);
        }

        // Progress rises to 0.9; the scene loads at the end of a frame once allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Runtime.LoadSceneAsync(sceneName);
        }

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.sceneName = Runtime.activeScene;
            return s;
        }
    }
}
