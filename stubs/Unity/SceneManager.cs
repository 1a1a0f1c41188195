// Stand-in for UnityEngine.SceneManagement: scenes are not written, the host registers what each scene holds (the Unity engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Host registry: scene name -> action that builds the scene's objects.
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        static string activeScene;
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        // As in Unity, the load happens at the start of the next frame (PlayerLoop.Tick).
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add((sceneName, mode, null));

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((sceneName, mode, op));
            return op;
        }

        internal static void LoadPending()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var load in loads)
            {
                if (!SceneBuilders.TryGetValue(load.name, out Action build))
                {
                    Debug.LogError("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings");
                    continue;
                }
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in Engine.objects.ToArray())
                        if (go.transformField.parentT == null && !go.dontDestroyOnLoad) Engine.DestroyNow(go);
                    activeScene = load.name;
                }
                build();
                load.op?.SetDone();
            }
        }
    }
}
