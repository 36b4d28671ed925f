// Stand-in for the Unity engine: scenes in build order; the start builds each one as it loads.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene names in build order, set by the start.</summary>
        public static readonly List<string> buildOrder = new List<string>();
        static Scene activeScene;

        /// <summary>Raised once a scene is the active one and its objects are to be made.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>Drops the current scene's objects; an index outside the build order loads nothing, as in Unity.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= buildOrder.Count)
            {
                return;
            }
            GameObject.loaded.Clear();
            activeScene = new Scene { buildIndex = buildIndex, name = buildOrder[buildIndex] };
            sceneLoaded?.Invoke(activeScene);
        }
    }
}
