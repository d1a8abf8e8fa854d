// Each test plays a fresh start of the game: its own persistentDataPath, an empty engine, the game's statics as at
// launch. Tests run one at a time, since the engine, like Unity, is one per process.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static bool initialised;
    protected readonly string DataPath;

    protected GameTest()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("FB_PROFILE", null);
        Host.Reset();
        ResetStatics();
    }

    /// <summary>The game's static state as a new process has it: every static set again by its type's initializer.</summary>
    static void ResetStatics()
    {
        var types = typeof(GameController).Assembly.GetTypes();
        if (!initialised)
        {
            foreach (var t in types)
                if (!t.ContainsGenericParameters) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            initialised = true;
        }
        foreach (var t in types)
            if (!t.ContainsGenericParameters) RuleKit.ClearStatics(t);
        // Base types first: a derived type's initializer may use its base's statics, as lazy initialisation allows.
        foreach (var t in types.OrderBy(Depth))
            if (!t.ContainsGenericParameters && t.TypeInitializer != null) RuleKit.RunInitializer(t);
    }

    static int Depth(Type t) { int d = 0; for (; t.BaseType != null; t = t.BaseType) d++; return d; }

    /// <summary>The player starts: scene 0 loads and runs its first frames.</summary>
    protected static void Start()
    {
        Scenes.Start();
        Host.Run(0.5f);
    }

    protected static void Click(string name) { Assert.True(Device.Click(name), name + " did not take the click"); Host.Frame(); }

    protected static bool Active(string name) { return GameObject.Find(name) != null; }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
