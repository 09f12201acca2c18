// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's registered builders (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string m_name;
        readonly int m_index;
        internal Scene(string name, int index) { m_name = name; m_index = index; }
        public string name { get { return m_name; } }
        public int buildIndex { get { return m_index; } }
        public bool isLoaded { get { return m_name != null; } }
        public bool IsValid() { return m_name != null; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene, Engine.activeSceneIndex); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        /// <summary>
        /// The mode argument is ignored here, unlike Unity, where Additive keeps the already loaded
        /// scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Engine.RequestScene(Engine.SceneName(sceneBuildIndex)); }
        public static int sceneCountInBuildSettings { get { return System.Linq.Enumerable.Count(Engine.SceneNames); } }
    }
}
