using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's main scene on a fresh PlayerPrefs file, as a new player would.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected void Launch(float seconds = 2f)
    {
        Game.Start(prefs);
        Engine.Run(seconds);
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
