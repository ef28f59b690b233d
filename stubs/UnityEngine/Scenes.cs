// Stand-in for Unity's SceneManager and Application: scenes are the build actions the host registered with
// Engine.RegisterScene; loading one destroys every object not kept by DontDestroyOnLoad and runs its build (at the end
// of the current frame when called inside one, at once otherwise). An unknown scene name logs an error and loads nothing.
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, null);

        // isDone once the scene has loaded; null for an unknown name.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            return Engine.LoadScene(sceneName, op) ? op : null;
        }
    }
}

namespace UnityEngine
{
    public class Application
    {
        public static void LoadLevel(string name) => Engine.LoadScene(name, null);
        // Nothing closes: the host reads Engine.QuitRequested.
        public static void Quit() => Engine.QuitRequested = true;
        public static RuntimePlatform platform => Engine.Platform;
        public static string persistentDataPath => Engine.PersistentDataPath;
        public static int targetFrameRate { get; set; } = -1;
        // Player settings.
        public static string identifier { get; } = "com.example.talrodor";
        public static string productName { get; } = "TalroDor";
        public static string version { get; } = "1.0";
    }
}
