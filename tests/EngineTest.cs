using System;
using System.IO;
using System.Reflection;
using Lidgren.Network;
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

    // Sets a static field of the game's, public or not (its singletons and caches start afresh).
    protected static void SetStatic(Type t, string name, object v) =>
        t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, v);

    // Runs n frames of dt seconds each.
    protected static void Frames(int n, float dt = 0.02f)
    {
        for (int i = 0; i < n; i++) EngineLoop.Tick(dt);
    }

    // The game's own singletons (a static field of the class's own type) start anew, their sockets shut, as in a new process.
    protected static void ResetSingletons()
    {
        foreach (Type t in typeof(ServerMgr).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsLiteral) continue;
                // the message managers' registries, filled again by their managers' init
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(gameMap<,>))
                {
                    f.FieldType.GetMethod("Clear").Invoke(f.GetValue(null), null);
                    continue;
                }
                if (f.FieldType != t) continue;
                object me = f.GetValue(null);
                if (me == null) continue;
                foreach (FieldInfo g in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = g.GetValue(me);
                    if (v is NetPeer peer) peer.Shutdown("bye");
                    if (v is WebSocketSharp.WebSocket ws) ws.Close();
                }
                f.SetValue(null, null);
            }
        }
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(m_persistent, true); } catch (IOException) { }
    }
}
