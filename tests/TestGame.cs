/*
 * Starts one game per test. The cohort goes into an environment variable, saved values go into a
 * temp JSON file, and the random seed is fixed, all before GameScene.Build; commands then go
 * through a GameConsole. Dispose clears the cohort and deletes the file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game as the example host starts it: its own saved-values file, a cohort, typed commands.</summary>
public sealed class TestGame : IDisposable
{
    public readonly string prefsFile;
    public GameScene scene;
    public GameConsole console;

    /// <summary>
    /// The cohort, prefs path and seed are set process-wide, which is why parallel test runs are
    /// disabled for the assembly.
    /// </summary>
    public TestGame(string cohort = "", string prefsFile = null, int seed = 1)
    {
        Environment.SetEnvironmentVariable("GAME_COHORT", cohort);
        // A new GUID name gives each game empty saved values unless a caller passes a file;
        // Dispose deletes the file either way.
        this.prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".json");
        PlayerPrefs.FilePath = this.prefsFile;
        UnityEngine.Random.InitState(seed);
        scene = GameScene.Build();
        console = new GameConsole(scene);
    }

    /// <summary>Runs commands; fails on a command error or a script exception.</summary>
    public string Do(params string[] commands)
    {
        string last = "";
        foreach (string c in commands)
        {
            last = console.Execute(c);
            // A command whose result text contains "error" fails the test at once, so later
            // commands do not run.
            Assert.DoesNotContain("error", last);
        }
        // Script errors collected by EngineHost are checked only once, after the last command.
        Assert.Empty(EngineHost.errors);
        return last;
    }

    /// <summary>
    /// Values are read and written through UIManager, as long on read and as string on write.
    /// </summary>
    public long Saved(GamePlayerPrefs key) { return UIManager._instance.GetPlayerPrefsValue(key.ToString()); }
    public long Saved(string key) { return UIManager._instance.GetPlayerPrefsValue(key); }
    public void Save(GamePlayerPrefs key, long value) { UIManager._instance.SetPlayerPrefsValue(key.ToString(), value.ToString()); }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_COHORT", null);
        if (File.Exists(prefsFile)) File.Delete(prefsFile);
    }
}
