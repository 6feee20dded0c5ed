// Stand-in for the Unity player itself: the API through which the console start (example/)
// and the tests register scenes and prefabs and drive the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // The builder that SceneManager.LoadScene(name) runs after unloading the old scene.
        public static void RegisterScene(string name, Action build)
        {
            Runtime.scenes[name] = build;
        }

        // What Resources.Load(path) gives for a GameObject. The prefab leaves the live scene:
        // it gets no lifecycle calls and is not found by Find; Instantiate copies it.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            Runtime.prefabs[path] = prefab;
        }

        // Runs one frame.
        public static void Step()
        {
            Runtime.Step();
        }

        // Runs frames until that much unscaled game time has passed, or Application.Quit is called.
        public static void Run(float seconds)
        {
            double end = Runtime.unscaledTime + seconds - 1e-6;
            while (Runtime.unscaledTime < end && !Runtime.quitRequested)
            {
                Runtime.Step();
            }
        }

        // Set by Application.Quit.
        public static bool QuitRequested
        {
            get { return Runtime.quitRequested; }
        }

        // Ends the session: OnApplicationPause(true) and OnApplicationFocus(false) on active
        // behaviours, OnApplicationQuit on live ones, then PlayerPrefs.Save().
        public static void Quit()
        {
            Runtime.Quit();
        }

        // For tests: forgets every object (no callbacks), registration, scheduled work, the
        // clock and the PlayerPrefs cache; persistentDataPath is kept.
        public static void Reset()
        {
            Runtime.Reset();
        }

        // A key held down during the next frame (Input.GetKeyDown).
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        // Every live GameObject, active or not, in creation order.
        public static IEnumerable<GameObject> AllObjects
        {
            get { return Runtime.LiveObjects(); }
        }
    }
}
