/* Stand-in for the Unity engine's player loop: scenes, frames of a fixed 1/60 s, and the keys the host presses. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        // The root objects of the loaded scene.
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool building;
        internal static string sceneToLoad;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        // Raised after the scripts' updates and coroutines of each frame.
        public static event Action Ticked;
        public static event Action Unloaded;

        public static void AddScene(string name, Action build) => scenes[name] = build;
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        // Unloads the scene's objects, then builds the named scene; its scripts wake once all are built.
        public static void LoadScene(string name)
        {
            var old = new List<GameObject>(roots);
            roots.Clear();
            foreach (GameObject go in old)
            {
                go.Refresh();
            }
            Unloaded?.Invoke();
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject go in roots.ToArray())
            {
                go.Refresh();
            }
        }

        public static void Frame()
        {
            Time.frames++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            foreach (MonoBehaviour script in Live())
            {
                if (script.live && script.enabled && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (MonoBehaviour script in Live())
            {
                if (script.live && script.enabled && script.started)
                {
                    script.Call("Update");
                }
            }
            foreach (MonoBehaviour script in Live())
            {
                script.StepRoutines();
            }
            Ticked?.Invoke();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        private static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in roots.ToArray())
            {
                go.CollectLive(list);
            }
            return list;
        }
    }
}
