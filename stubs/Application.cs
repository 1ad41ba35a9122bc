// Stand-in for the engine's Time, Application, Input and Screen (stubs/, see README): fixed 0.02 s frames, keys the host pressed.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Time
{
    internal static int frames;

    // Counted from the frames, so it stays a whole number of 0.02 s steps.
    public static float time => (float)(frames * 0.02);

    public static float deltaTime => fixedDeltaTime;

    public static float fixedDeltaTime => 0.02f;

    public static int frameCount => frames;
}

public static class Application
{
    internal static bool quitRequested;
    static string dataPath;

    public static void Quit() => quitRequested = true;

    // A folder the host or a test can point elsewhere; created when read.
    public static string persistentDataPath
    {
        get
        {
            dataPath = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stand-in-game");
            Directory.CreateDirectory(dataPath);
            return dataPath;
        }
        set { dataPath = value; }
    }

    internal static void Reset()
    {
        quitRequested = false;
        dataPath = null;
    }
}

public enum KeyCode
{
    None,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    Space, Return, Escape,
    Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
}

public static class Input
{
    // Key -> the frame in which it reads as pressed.
    internal static readonly Dictionary<KeyCode, int> pressed = new();

    public static bool GetKeyDown(KeyCode key) => pressed.TryGetValue(key, out int frame) && frame == Time.frameCount;
}

public static class Screen
{
    public static int width => 1920;

    public static int height => 1080;
}
