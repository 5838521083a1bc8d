/*
 * Checks the menu-side features through their buttons: the daily gift, the day roll-over on
 * reload, the daily quests and their milestones, achievement tiers, settings and language, rating,
 * and the X2 video on result popups. Buttons are found by name with Tap, built rows are read with
 * Rows, and logged output is captured with Logged to see URL openings and ads. Restart then checks
 * what persisted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MetaTests : TestGame
{
    static void Tap(GameObject root, string name)
    {
        List<Button> buttons = new List<Button>();
        root.GetComponentsInChildren<Button>(true, buttons);
        // Finds inactive buttons too; if no button has that name, Find returns null and the Invoke
        // throws.
        buttons.Find(b => b.name == name).onClick.Invoke();
    }

    /// <summary>The rows a grid or list built, in order (templates are hidden).</summary>
    static List<T> Rows<T>(PopupName popup) where T : Component
    {
        List<T> rows = new List<T>();
        Popup(popup).GetComponentsInChildren<T>(true, rows);
        // GetComponentsInChildren with true includes hidden templates, so only active rows remain.
        rows.RemoveAll(r => !r.gameObject.activeSelf);
        return rows;
    }

    [Fact]
    public void TodaysGiftIsClaimedOnceAndPastDaysAreMarked()
    {
        Launch(0.5f);
        // Day index 2 is today, day 0 is already claimed and day 1 is shown as past with an empty
        // quantity.
        GameManager.dataSave.dailyCount = 3;
        GameManager.dataSave.listDailyGift[0] = 1;
        Tap(MenuControl.instance.gameObject, "DailyGift");
        Engine.Run(0.5f);
        List<DailyRewardItem> days = Rows<DailyRewardItem>(PopupName.POPUP_DAILY_REWARD);
        Assert.Equal(28, days.Count);
        Assert.True(days[0].iRewarded.gameObject.activeSelf);
        Assert.True(days[1].iRewarded.gameObject.activeSelf);
        Assert.Equal("", days[1].tQuantity.text);
        Assert.False(days[3].iRewarded.gameObject.activeSelf);
        Assert.Equal(PackItemType.Crystal, days[2].itemStruct.type);

        // The second tap pays nothing: the crystals equal one day's quantity, and the popup is
        // closed.
        days[2].GetComponent<Button>().onClick.Invoke();
        days[2].GetComponent<Button>().onClick.Invoke();
        Assert.DoesNotContain(PopupName.POPUP_DAILY_REWARD, Game.OpenPopups());
        Assert.Equal(days[2].itemStruct.quantity, GameManager.dataSave.crystal.GetValue());

        // After a restart the day stays claimed and the crystals are unchanged, and the popup does
        // not open again.
        Restart(1.5f);
        Assert.Equal(1, GameManager.dataSave.listDailyGift[2]);
        Assert.Equal(days[2].itemStruct.quantity, GameManager.dataSave.crystal.GetValue());
        Assert.DoesNotContain(PopupName.POPUP_DAILY_REWARD, Game.OpenPopups());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Theory]
    [InlineData(3, 0, 3)]
    [InlineData(26, 2, 28)]
    [InlineData(27, 2, 1)]
    public void LoadDataMovesTheGiftDayOnANewDay(int dailyCount, int daysAgo, int expected)
    {
        Launch(0.2f);
        GameManager.dataSave.dailyCount = dailyCount;
        for (int i = 0; i < dailyCount; i++)
        {
            GameManager.dataSave.listDailyGift[i] = 1;
        }
        GameManager.dataSave.lastDatePlayTicks = DateTime.Today.AddDays(-daysAgo).Ticks;
        // A claimed quest milestone stays claimed on the same day and becomes CANT on a new day.
        // The chosen language survives either way.
        GameManager.dataSave.dailyQuestReward[0] = ClaimStatus.CLAIMED;
        GameManager.currentLanguage = LanguageType.Vietnamese;

        Restart(1.5f);
        Assert.Equal(expected, GameManager.dataSave.dailyCount);
        Assert.Equal(LanguageType.Vietnamese, GameManager.currentLanguage);
        Assert.Equal(expected != 1, GameManager.dataSave.listDailyGift[0] == 1);
        Assert.Equal(daysAgo == 0 ? ClaimStatus.CLAIMED : ClaimStatus.CANT, GameManager.dataSave.dailyQuestReward[0]);
        Assert.Equal(daysAgo > 0, Open(PopupName.POPUP_DAILY_REWARD));
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void FanPageFinishesItsQuestWhichPaysOnceAndUnlocksTheFirstMilestone()
    {
        Launch(0.5f);
        List<DailyQuestSaveModule> quests = GameManager.dataSave.listDailyQuest;
        // Quest 4 is the fan-page quest needing 1, and quest 0 needs 3 boss wins.
        quests[0] = new DailyQuestSaveModule { id = IDDailyQuest.BOSS_DEFEAT_3_BOSS_EASY, valueNeed = 3 };
        quests[4] = new DailyQuestSaveModule { id = IDDailyQuest.SOCIAL_GO_FANPAGE, valueNeed = 1 };
        Tap(MenuControl.instance.gameObject, "Other");
        // Logged returns the log output written while the action runs, so the URL the button opens
        // can be checked.
        string log = Logged(() => Tap(Popup(PopupName.POPUP_OTHER), "LikePage"));
        Assert.Contains("OpenURL: https://www.facebook.com/examplegamepage/", log);
        Assert.Equal(1, quests[4].value);

        Tap(Popup(PopupName.POPUP_OTHER), "Close");
        Tap(MenuControl.instance.gameObject, "Quest");
        Engine.Run(0.5f);
        List<DailyQuestItem> rows = Rows<DailyQuestItem>(PopupName.POPUP_QUEST);
        // One finished quest makes the first milestone CAN. Claiming the quest twice pays 500 once
        // and sets canGetReward to 2.
        Assert.Equal(1, rows[4].canGetReward);
        Assert.Equal(ClaimStatus.CAN, GameManager.dataSave.dailyQuestReward[0]);
        rows[4].bGo.onClick.Invoke();
        rows[4].bGo.onClick.Invoke();
        Assert.Equal(2, rows[4].canGetReward);
        Assert.Equal(500, GameManager.dataSave.coin.GetValue());

        DailyQuestControl control = Rows<DailyQuestControl>(PopupName.POPUP_QUEST)[0];
        // The first milestone pays 500 once despite two taps, and the second stays CANT with only
        // one quest finished.
        control.listClaimButton[0].onClick.Invoke();
        control.listClaimButton[0].onClick.Invoke();
        control.listClaimButton[1].onClick.Invoke();
        Assert.Equal(ClaimStatus.CLAIMED, GameManager.dataSave.dailyQuestReward[0]);
        Assert.Equal(ClaimStatus.CANT, GameManager.dataSave.dailyQuestReward[1]);
        Assert.Equal(1000, GameManager.dataSave.coin.GetValue());
        Assert.DoesNotContain("iQuestNotify", Game.Badges());

        // Go on the unfinished boss quest opens the level selection in boss mode.
        rows[0].bGo.onClick.Invoke();
        Engine.Run(1.5f);
        Assert.Equal(GameWindow.GW_SELECT_LEVEL, WindowManager.GetOpeningWindow());
        Assert.Equal(GameMode.BOSS, GameManager.currentGameMode);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void AchievementPaysEachOfItsSixTiersOnceThenStaysDone()
    {
        Launch(0.5f);
        GameManager.dataSave.listAchievement[0].completedValue = 50;
        Tap(MenuControl.instance.gameObject, "Quest");
        Engine.Run(0.2f);
        Tap(Popup(PopupName.POPUP_QUEST), "TabAchievement");
        Engine.Run(0.5f);
        List<AchievementItem> rows = Rows<AchievementItem>(PopupName.POPUP_QUEST);
        Assert.Equal(12, rows.Count);
        Assert.True(GameManager.CheckAchievementReward(0));

        // Running crystal totals: the six tiers pay 2, 5, 10, 15, 20 and 30, and the seventh round
        // adds nothing.
        int[] paid = { 2, 7, 17, 32, 52, 82, 82 };
        foreach (int total in paid)
        {
            // A second tap before the row redraws pays nothing.
            rows[0].bClaim.onClick.Invoke();
            rows[0].bClaim.onClick.Invoke();
            Engine.Run(0.2f);
            Assert.Equal(total, GameManager.dataSave.crystal.GetValue());
        }
        Assert.Equal(6, GameManager.dataSave.listAchievement[0].levelRewarded);
        Assert.False(GameManager.CheckAchievementReward(0));
        Assert.Equal(rows[0].sprButtonClaimGrayScale, rows[0].bClaim.image.sprite);
        Assert.DoesNotContain("iAchievementNofity", Game.Badges());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void SettingsSaveTheSoundAndTheChosenLanguageChangesTheMenu()
    {
        Launch(0.5f);
        Assert.Equal("PLAY", MenuControl.instance.tPlay.text);
        Tap(MenuControl.instance.gameObject, "Setting");
        Engine.Run(0.2f);
        PopupSettingControl setting = Popup<PopupSettingControl>(PopupName.POPUP_SETTING);
        // Turning the sound toggle off sets the saved volume to 0 at once.
        setting.tgSound.isOn = false;
        Assert.Equal(0f, GameManager.dataSave.soundVolume);

        Tap(Popup(PopupName.POPUP_SETTING), "Language");
        List<ChooseLanguageItem> flags = Rows<ChooseLanguageItem>(PopupName.POPUP_CHOOSE_LANGUAGE);
        Assert.Equal(2, flags.Count);
        // Picking Vietnamese relabels the menu and the open settings popup, and closes the
        // language list.
        flags.Find(f => f.language == LanguageType.Vietnamese).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("CHƠI", MenuControl.instance.tPlay.text);
        Assert.Equal(LanguageManager.GetText(LanguageKey.title_setting), setting.tTitle.text);
        Assert.DoesNotContain(PopupName.POPUP_CHOOSE_LANGUAGE, Game.OpenPopups());

        Restart(1.5f);
        Assert.Equal(LanguageType.Vietnamese, LanguageManager.currentLanguage);
        Assert.Equal("CHƠI", MenuControl.instance.tPlay.text);
        Assert.Equal(0f, GameManager.dataSave.soundVolume);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void TopStarOpensTheStoreAndLowerStarsLeadToTheMailPopup()
    {
        Launch(0.5f);
        Tap(MenuControl.instance.gameObject, "Other");
        Tap(Popup(PopupName.POPUP_OTHER), "RateUs");
        Engine.Run(0.2f);
        string log = Logged(() =>
        {
            // The button names count from zero: Star4 saves a rating of 5 and opens the store,
            // while Star1 saves 2 and opens the mail popup.
            Tap(Popup(PopupName.POPUP_RATE), "Star4");
            Engine.Run(1.2f);
        });
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", log);
        Assert.DoesNotContain(PopupName.POPUP_RATE, Game.OpenPopups());
        Assert.Equal(5, GameManager.dataSave.rateStar);

        Tap(Popup(PopupName.POPUP_OTHER), "RateUs");
        Engine.Run(0.2f);
        Tap(Popup(PopupName.POPUP_RATE), "Star1");
        Engine.Run(1.2f);
        Assert.Contains(PopupName.POPUP_MAIL_US, Game.OpenPopups());
        log = Logged(() => Tap(Popup(PopupName.POPUP_MAIL_US), "MailUs"));
        Assert.Contains("Rating 2 MailUs", log);
        Assert.Contains("OpenURL: mailto:", log);
        Assert.DoesNotContain(PopupName.POPUP_MAIL_US, Game.OpenPopups());
        Assert.Equal(2, GameManager.dataSave.rateStar);
        Assert.Equal(0, Engine.exceptionCount);
    }

    /// <summary>Shows the result popup as the game does at the end of a round, until it offers the X2 video (a coin toss).</summary>
    static ButtonX2 ResultOfferingX2(PopupName popup, GameState state)
    {
        // Each try hides and shows the popup again, since the X2 offer appears only on some
        // showings; 40 failed tries throw.
        for (int i = 0; i < 40; i++)
        {
            PopupManager.instance.HidePopup(popup);
            GameManager.gameState = state;
            GameplayPopupControl.instance.ShowPopup();
            // Takes the first active X2 row, or null when this showing has none.
            ButtonX2 x2 = Rows<ButtonX2>(popup).Find(b => true);
            if (x2 != null)
            {
                return x2;
            }
        }
        throw new InvalidOperationException("no X2 offer");
    }

    [Fact]
    public void X2VideoPaysItsOwnPopupsGoldOnceAndLeavingShowsAnInterstitial()
    {
        Launch(0.5f);
        OpenLevel(1);
        PopupLevel.instance.Play();
        Engine.Run(2f);
        ResultOfferingX2(PopupName.POPUP_WIN, GameState.WIN_POPUP);
        ResultOfferingX2(PopupName.POPUP_LOSE, GameState.LOSE_POPUP);
        PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
        // The lose popup's X2 woke last; the win's X2 must still pay the win's gold.
        ButtonX2 x2 = ResultOfferingX2(PopupName.POPUP_WIN, GameState.WIN_POPUP);
        int coin = GameManager.dataSave.coin.GetValue();
        // The win popup's X2 offers some gold; tapping it hides the button, and 1.5 s later the
        // coins have grown by exactly maxCoin.
        Assert.True(x2.maxCoin > 0);

        x2.GetComponent<Button>().onClick.Invoke();
        Assert.False(x2.gameObject.activeSelf);
        Engine.Run(1.5f);
        Assert.Equal(coin + x2.maxCoin, GameManager.dataSave.coin.GetValue());

        // Leaving the win popup for the menu shows an interstitial ad.
        string log = Logged(() => Tap(Popup(PopupName.POPUP_WIN), "Menu"));
        Assert.Contains("Interstitial ad shown", log);
        // With ads removed, a direct ShowIads call logs no interstitial.
        GameManager.dataSave.isRemoveAds = true;
        Engine.Run(0.5f);
        Assert.DoesNotContain("Interstitial ad shown", Logged(SUGame.Get<SUAdmob>().ShowIads));
        Assert.Equal(0, Engine.exceptionCount);
    }
}
