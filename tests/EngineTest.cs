using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics and singletons, as in the engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: each starts on an empty engine, with its own persistent data folder.
public abstract class EngineTest : IDisposable
{
    protected readonly string m_persistent;

    protected EngineTest()
    {
        EngineLoop.Reset();
        EngineLoop.ThrowOnException = true;
        m_persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_persistent);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_persistent);
    }

    // Runs n frames of dt seconds each.
    protected static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++) EngineLoop.Tick(dt);
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(m_persistent, true); } catch (IOException) { }
    }
}
