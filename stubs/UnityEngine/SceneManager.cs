// Stand-in for the Unity engine's scene management: LoadScene takes effect at the end of the frame (the host gives
// each scene's roots as a scene file), then activeSceneChanged and sceneLoaded are raised.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { World.PendingScene = sceneName; }

        internal static void RaiseLoaded(string previous, string name)
        {
            activeSceneChanged?.Invoke(new Scene { name = previous }, new Scene { name = name });
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }

        internal static void ClearHandlers() { activeSceneChanged = null; sceneLoaded = null; }
    }
}
