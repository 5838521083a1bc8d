/*
 * Checks two timing rules of the engine layer: GameDefine.SavePref delays its write to the prefs
 * file until half a second after the last call, and WindowManager.OpenWindow switches the window
 * after its fade even while timeScale is 0.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests : TestGame
{
    bool Saved()
    {
        // prefs is the path of the prefs file from TestGame; a write shows up as the probe key in
        // its text.
        return File.Exists(prefs) && File.ReadAllText(prefs).Contains("probe");
    }

    [Fact]
    public void SavePrefWritesOnceHalfASecondAfterTheLastCall()
    {
        Launch();
        PlayerPrefs.SetString("probe", "1");
        // The second call at 0.3 s restarts the wait: 0.4 s after it (0.7 s in all) nothing is
        // written, and by 0.6 s after it the file has the key.
        GameDefine.instance.SavePref();
        Engine.Run(0.3f);
        GameDefine.instance.SavePref();
        Engine.Run(0.4f);
        Assert.False(Saved());
        Engine.Run(0.2f);
        Assert.True(Saved());
    }

    [Fact]
    public void OpenWindowSwitchesAfterTheFadeEvenWhilePaused()
    {
        Launch();
        // The switch comes between 0.4 and 0.6 s after the call even with timeScale 0, so the fade
        // does not depend on scaled time.
        Time.timeScale = 0f;
        WindowManager.OpenWindow(GameWindow.GW_SELECT_LEVEL);
        Engine.Run(0.4f);
        Assert.Equal(GameWindow.GW_MENU, WindowManager.GetOpeningWindow());
        Engine.Run(0.2f);
        Assert.Equal(GameWindow.GW_SELECT_LEVEL, WindowManager.GetOpeningWindow());
        Assert.Equal(0, Engine.exceptionCount);
    }
}
