// Stand-in for the Unity engine: scenes by build index, each built by the host's registered builder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int active;

        // Hook for the host: what the editor's scene of that build index holds.
        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (!builders.TryGetValue(sceneBuildIndex, out var build))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
                return;
            }
            World.Clear();
            active = sceneBuildIndex;
            World.loading = true;
            build();
            World.loading = false;
            foreach (var go in World.all.Where(g => g.transform.parent == null).ToList()) World.Awaken(go);
        }
    }
}
