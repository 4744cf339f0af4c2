// Stand-in (not Unity's API): the driver that plays Unity's player loop for the host and the tests. It registers
// scene builders and the script execution order, loads scenes, runs frames of game time (1/60 s each), presses keys
// and sets the accelerometer. Pointer events are in Driver.Pointer.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static partial class Driver
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Lower runs first (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate); the default is 0.
        public static void SetExecutionOrder(Type scriptType, int order)
        {
            Lifecycle.SetExecutionOrder(scriptType, order);
        }

        // Destroys all scene objects, builds the scene with Awake held back, then runs Awake + OnEnable of every
        // object active in it in script execution order. Called during a frame, the load waits for the frame's end.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded: no builder is registered for it.");
            }
            if (Lifecycle.InFrame)
            {
                pendingScene = name;
                return;
            }
            Lifecycle.DestroySceneObjects();
            Lifecycle.BuildScene(build);
        }

        // Destroys everything (scene objects, prefabs, loaded assets) and sets time back to 0.
        public static void Reset()
        {
            Lifecycle.DestroyEverything();
            Coroutines.Clear();
            Resources.ClearCache();
            Input.Reset();
            Time.frameCount = 0;
            pendingScene = null;
            ResetPointer();
        }

        // Implemented (optionally) by Driver.Pointer.cs to forget the pointer's state on Reset.
        static partial void ResetPointer();

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Time.frameCount++;
                Input.BeginFrame();
                Lifecycle.RunFrame();
                Input.EndFrame();
                if (pendingScene != null)
                {
                    string name = pendingScene;
                    pendingScene = null;
                    LoadScene(name);
                }
            }
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds * 60f - 1e-3f));
        }

        // Input.GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.pressedNextFrame.Add(key);
        }

        public static void SetAcceleration(Vector3 value)
        {
            Input.acceleration = value;
        }

        // An asset-space root: no lifecycle, not in the scene, survives LoadScene; what is added under it stays
        // asset-space. Instantiate of it makes scene objects.
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name, true);
        }

        public static IEnumerable<GameObject> SceneRoots
        {
            get { return Lifecycle.SceneRoots(); }
        }
    }
}
