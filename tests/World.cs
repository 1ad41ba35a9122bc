/*
 * Gives each test a reset engine, a fresh temporary save folder used as persistentDataPath, a
 * Random seed of 1 and an empty AudioDropper source list. Dispose, which xUnit calls after each
 * test, resets the engine again and deletes the folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world, fixed randomness and a save folder of its own.
public abstract class World : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for every test, and each gets a new Guid, so no two tests share
    /// a save folder.
    /// </summary>
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(SaveFolder);
        Application.persistentDataPath = SaveFolder;
        UnityEngine.Random.InitState(1);
        AudioDropper.AllSources.Clear();
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(SaveFolder, true);
    }

    /// <summary>
    /// Each EngineHost.Step advances one engine frame.
    /// </summary>
    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Step();
        }
    }
}
