// Stand-in for the Unity engine: UI text and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects() => Engine.objects.ToArray();
    }

    // A scene loads at the end of the frame: the builder the host registered makes its objects.
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new();
        internal static string loaded, pending;

        public static void LoadScene(string name) => pending = name;

        public static Scene GetActiveScene() => new Scene { name = loaded };
    }
}
