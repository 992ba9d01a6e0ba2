// Stand-in for UnityEngine.SceneManagement: scenes are builders (code) the host adds with Engine.AddScene.
// LoadScene destroys every object not kept by DontDestroyOnLoad and runs the builder; LoadSceneAsync does the
// same at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };

        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}
