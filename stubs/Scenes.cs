// Part of the plain stand-in for Unity (see UnityEngine.cs): scene loading and the UI text.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static Scene active;
        internal static int pending = -1;

        /// <summary>
        /// An unknown name sets -1, so nothing loads and nothing is reported. Unity logs an error
        /// instead.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int resizeTextMaxSize = 40;
    }
}
