// Stand-in for UnityEngine.SceneManagement (Scene, SceneManager): scenes are Resources/Scenes/<name>.json root lists (headless engine stand-in).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly Engine.SceneData data;
        internal Scene(Engine.SceneData data) { this.data = data; }

        public string name { get { return data == null ? null : data.name; } }
        public GameObject[] GetRootGameObjects() { return data == null ? new GameObject[0] : data.roots.ToArray(); }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the current frame (Engine.Step): the scene's roots go, DontDestroyOnLoad roots stay.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
    }
}
