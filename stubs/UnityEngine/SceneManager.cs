// Stands in for the Unity engine: SceneManager with the build list that the start registers, each
// scene a method that creates its objects. Each load is printed.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, System.Action>> buildList = new List<KeyValuePair<string, System.Action>>();
        static string building;

        /// <summary>
        /// The loaded scenes, the first one active.
        /// </summary>
        public static readonly List<string> loaded = new List<string>();

        internal static string current { get { return building ?? (loaded.Count > 0 ? loaded[0] : null); } }

        public static int sceneCountInBuildSettings { get { return buildList.Count; } }

        public static void AddToBuildList(string sceneName, System.Action createObjects)
        {
            buildList.Add(new KeyValuePair<string, System.Action>(sceneName, createObjects));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(buildList[sceneBuildIndex].Key);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            System.Action createObjects = buildList.Find(s => s.Key == sceneName).Value;
            if (createObjects == null)
            {
                Debug.Log("Scene '" + sceneName + "' is not in the build list");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.objects.ToArray())
                    Object.Destroy(go);
                loaded.Clear();
            }
            // Unlike Unity, which finishes LoadScene in the next frame, this stub creates the
            // scene at once, inside this call.
            loaded.Add(sceneName);
            System.Console.WriteLine((mode == LoadSceneMode.Single ? "Loaded scene " : "Added scene ") + sceneName);
            building = sceneName;
            createObjects();
            building = null;
        }

        /// <summary>
        /// Unloads at once and returns nothing here, while Unity's UnloadSceneAsync unloads over
        /// later frames and returns an AsyncOperation.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName)
        {
            if (!loaded.Remove(sceneName))
                return;
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.scene == sceneName)
                    Object.Destroy(go);
            System.Console.WriteLine("Unloaded scene " + sceneName);
        }
    }
}
