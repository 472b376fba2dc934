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

        /// <summary>As in Unity, the last loaded scene is not unloaded: an error is logged and false returned.</summary>
        public static bool UnloadScene(string sceneName)
        {
            var handle = Engine.SceneHandle(sceneName);
            if (handle != 0 && Engine.SceneCount == 1)
            {
                Debug.LogError("Unloading the last loaded scene " + sceneName + " is not supported");
                return false;
            }
            return Engine.UnloadScene(handle);
        }

        public static Scene GetActiveScene() { return Engine.ActiveScene; }

        public static bool SetActiveScene(Scene scene) { return Engine.SetActiveScene(scene); }

        public static Scene GetSceneByName(string name) { return new Scene(Engine.SceneHandle(name)); }
    }
}
