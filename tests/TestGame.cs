using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host's main scene on a fresh PlayerPrefs file, as a new player would, and the steps tests share.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected void Launch(float seconds = 2f, string scene = "main")
    {
        Game.Start(prefs, scene);
        Engine.Run(seconds);
    }

    /// <summary>Quits and starts again on the same PlayerPrefs file.</summary>
    protected void Restart(float seconds = 2f)
    {
        Engine.Quit();
        Launch(seconds);
    }

    protected static bool Open(PopupName popup)
    {
        return Game.OpenPopups().Contains(popup);
    }

    protected static GameObject Popup(PopupName popup)
    {
        return PopupManager.instance.GetPopupObject(popup);
    }

    protected static T Popup<T>(PopupName popup) where T : Component
    {
        return Popup(popup).GetComponent<T>();
    }

    protected static LevelButton Level(int level)
    {
        return SelectLevelControl.instance.levelButtonGroup.GetComponentsInChildren<LevelButton>().First(b => b.level == level);
    }

    /// <summary>Menu, Play: the level map.</summary>
    protected static void OpenMap()
    {
        MenuControl.instance.Play();
        Engine.Run(1.5f);
    }

    /// <summary>The level map and the level popup of the given level (as its tap opens it).</summary>
    protected static void OpenLevel(int level)
    {
        OpenMap();
        Level(level).OnClick();
        Engine.Run(1f);
    }

    /// <summary>What act writes to the console.</summary>
    protected static string Logged(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }
}
