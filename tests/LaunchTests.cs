/*
 * Checks the first two launches: the first writes two prefs keys and shows the menu with zero
 * coins and crystals and no popup, and after Restart the second counts as open number 2 and shows
 * only the daily reward popup.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : TestGame
{
    [Fact]
    public void FirstStartSavesAndOpensTheMenuAndTheSecondOpensTheDailyGift()
    {
        Launch();
        // Both keys have some non-empty value after the first launch.
        Assert.NotEqual("", PlayerPrefs.GetString("fuckingHack", ""));
        Assert.NotEqual("", PlayerPrefs.GetString("md5", ""));
        Assert.Equal(GameWindow.GW_MENU, WindowManager.GetOpeningWindow());
        Assert.Equal("0", TopBarControl.instance.tCoin.text);
        Assert.Equal("0", TopBarControl.instance.tCrystal.text);
        Assert.Empty(Game.OpenPopups());

        Restart();
        Assert.Equal(2, GameManager.dataSave.openGameCount);
        Assert.Equal(new[] { PopupName.POPUP_DAILY_REWARD }, Game.OpenPopups());
        Assert.Equal(0, Engine.exceptionCount);
    }
}
