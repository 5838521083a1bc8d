using System;
using UnityEngine;
using Xunit;

public class LaunchTests : TestGame
{
    [Fact]
    public void FirstStartSavesAndOpensTheMenuAndTheSecondOpensTheDailyGift()
    {
        Launch();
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

    [Fact]
    public void DayRolloverAdvancesTheDayAndDrawsNewQuestsKeepingTheLanguage()
    {
        Launch();
        GameManager.dataSave.lastDatePlayTicks = DateTime.Today.AddDays(-1).Ticks;
        GameManager.currentLanguage = LanguageType.Vietnamese;
        GameManager.dataSave.listDailyQuest[0].value = 1;
        int day = GameManager.dataSave.dailyCount;
        GameManager.SaveData();

        Restart();
        Assert.Equal(day + 1, GameManager.dataSave.dailyCount);
        Assert.Equal(LanguageType.Vietnamese, GameManager.currentLanguage);
        Assert.All(GameManager.dataSave.listDailyQuest, quest => Assert.Equal(0, quest.value));
        Assert.Equal(0, Engine.exceptionCount);
    }
}
