// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the scenes are built by the
// console player, which registers them here by name and build index. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _byName = new Dictionary<string, Action>();
        private static readonly Dictionary<int, Action> _byIndex = new Dictionary<int, Action>();
        private static Action _pending;

        /// <summary>
        /// The player: a scene's builder, under its name and, where it has one, its build index.
        /// </summary>
        public static void Register(string sceneName, int buildIndex, Action build)
        {
            _byName[sceneName] = build;
            if (buildIndex >= 0)
            {
                _byIndex[buildIndex] = build;
            }
        }

        /// <summary>
        /// The scene is built at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            _pending = _byIndex[sceneBuildIndex];
        }

        public static void LoadScene(string sceneName)
        {
            _pending = _byName[sceneName];
        }

        internal static void LoadPending()
        {
            Action build = _pending;
            _pending = null;
            if (build != null)
            {
                Engine.BuildScene(build);
            }
        }
    }
}
