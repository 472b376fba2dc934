// Stand-in for Unity's scene manager: scenes are built by the builders registered with Player.AddScene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;

        internal Scene(int handle) { this.handle = handle; }

        public string name { get { return Engine.SceneName(handle); } }

    }

    public static class SceneManager
    {
        /// <summary>Loads on the next frame. Single drops every scene's objects but those kept with DontDestroyOnLoad.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Engine.LoadSceneAsync(sceneName, mode);
        }

        public static bool UnloadScene(string sceneName) { return Engine.UnloadScene(Engine.SceneHandle(sceneName)); }

        public static Scene GetActiveScene() { return Engine.ActiveScene; }

        public static bool SetActiveScene(Scene scene) { return Engine.SetActiveScene(scene); }

        public static Scene GetSceneByName(string name) { return new Scene(Engine.SceneHandle(name)); }
    }
}
