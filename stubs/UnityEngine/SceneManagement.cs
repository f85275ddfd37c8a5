// Stand-in for Unity's SceneManager: scenes are the builders that the host registers by name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame; a name with no scene logs an error.</summary>
        public static void LoadScene(string sceneName) => EngineHost.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene };
    }
}
