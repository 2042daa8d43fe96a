using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZendaRa;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and a fresh GAME_DATA_PATH folder.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Engine.Reset();
    }

    /// <summary>Creates the framework from its prefab, as the start does, and runs frames until it reports SUCCESS.</summary>
    protected ZendaRaFramework Boot()
    {
        bool success = false;
        ZendaRaFramework framework = ZendaRaFramework.Create("Prefab/Framework");
        framework.loadEvent += e => success |= e == LoadEvenetType.SUCCESS;
        for (int i = 0; i < 500 && !success; i++) Engine.Step();
        Assert.True(success, "the framework did not report SUCCESS");
        Engine.Step();
        return framework;
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
