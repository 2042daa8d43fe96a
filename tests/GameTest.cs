using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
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

    /// <summary>The object at PATH under the scene's UIRoot, inactive ones too.</summary>
    protected static Transform UI(string path)
    {
        GameObject root = GameObject.FindWithTag("UIRoot");
        return root != null ? root.transform.Find(path) : null;
    }

    /// <summary>A click on the Button at PATH under the UIRoot, then one frame.</summary>
    protected static void Click(string path)
    {
        UI(path).GetComponent<Button>().onClick.Invoke();
        Engine.Step();
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
