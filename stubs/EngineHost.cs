// Stand-in for the engine's player loop as a host drives it (stubs/, see README): scenes, frames, input and prefabs.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class EngineHost
{
    // Build index = registration order.
    public static void AddScene(string name, Action build) => World.scenes.Add(new KeyValuePair<string, Action>(name, build));

    // Loads now: destroys what is not kept, builds, runs the Awakes.
    public static void LoadScene(int buildIndex) => World.Load(buildIndex);

    public static void LoadScene(string name) => World.Load(World.SceneIndex(name));

    // One frame of 0.02 s.
    public static void Step() => World.Step();

    // Steps that many seconds of frames, stopping early once the game asked to quit.
    public static void Run(float seconds)
    {
        int frames = Mathf.RoundToInt(seconds / Time.fixedDeltaTime);
        for (int i = 0; i < frames && !QuitRequested; i++)
        {
            World.Step();
        }
    }

    public static string SceneName => World.sceneName;

    public static bool QuitRequested => Application.quitRequested;

    // Input.GetKeyDown(key) is true during the next frame only.
    public static void PressKey(KeyCode key) => Input.pressed[key] = Time.frameCount + 1;

    // Every GameObject made inside build belongs to the prefab: never updated, found or woken.
    public static GameObject Prefab(string name, Action<GameObject> build)
    {
        World.prefabDepth++;
        try
        {
            GameObject root = new GameObject(name);
            build?.Invoke(root);
            return root;
        }
        finally
        {
            World.prefabDepth--;
        }
    }

    // Empties the whole world with no messages.
    public static void Reset()
    {
        World.Reset();
        Physics.Reset();
        Physics2DStep.Reset();
        Input.pressed.Clear();
        Application.Reset();
        Resources.Reset();
        Rewired.ReInput.Reset();
    }
}
