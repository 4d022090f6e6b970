// Plain stand-in of the Unity engine's scene manager: the build list is the host's (Engine.AddScene);
// a load switches at the end of the frame; an unknown scene logs an error and changes nothing.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, "#" + sceneBuildIndex);
    }
}
