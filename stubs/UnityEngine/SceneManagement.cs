// A stand-in for Unity's scene loading (UnityEngine.SceneManagement); the host registers the scenes it builds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scenes by name, built by the host, and the loaded scene's name and root objects.
        public static Dictionary<string, Func<List<GameObject>>> scenes = new Dictionary<string, Func<List<GameObject>>>();
        public static string sceneName;
        public static List<GameObject> roots = new List<GameObject>();
        static string pending;

        // Deferred, as in Unity: the host completes it once the current click's listeners have returned.
        public static void LoadScene(string name)
        {
            pending = name;
        }

        // Drops the old scene for the pending one, then sends Awake to all its MonoBehaviours, then Start.
        public static void CompleteLoad()
        {
            if (pending == null)
            {
                return;
            }
            sceneName = pending;
            pending = null;
            roots = scenes[sceneName]();
            // Behaviours on hidden objects get Awake and Start too, unlike Unity.
            List<MonoBehaviour> behaviours = roots.SelectMany(root => root.Behaviours()).ToList();
            behaviours.ForEach(behaviour => behaviour.Send("Awake"));
            behaviours.ForEach(behaviour => behaviour.Send("Start"));
        }
    }
}
