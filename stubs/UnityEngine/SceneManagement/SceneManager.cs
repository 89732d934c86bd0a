// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene: LoadScene takes effect at the end of the frame
// (at once when called between frames): every object not kept by DontDestroyOnLoad is destroyed and the named
// scene, empty, becomes the active one; the host builds its objects (Host.SceneLoaded). LoadSceneAsync's operation
// is done at that point, once allowSceneActivation is true.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineCore.RequestSceneLoad(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineCore.RequestSceneLoad(sceneName, operation);
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineCore.sceneName);
        }
    }
}
