// Part of the engine's stand-in (stubs/UnityEngine): scene loading and events.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads a scene by the host's builder for its index, at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static int loadedScene = -1;
        private static int? requested;

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;

        internal static void Apply()
        {
            if (requested == null)
                return;
            Engine.All().ForEach(o => o.destroyed = true);
            Engine.roots.Clear();
            loadedScene = requested.Value;
            requested = null;
            builders[loadedScene]();
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T>
    {
        private Action<T> listeners;

        public void AddListener(Action<T> call) => listeners += call;

        public void Invoke(T arg) => listeners?.Invoke(arg);
    }
}
