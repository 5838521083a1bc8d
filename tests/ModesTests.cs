/*
 * Drives the boss, endless and campaign modes through the level map's tabs and checks what each
 * run saves, pays and shows. OpenTab launches the game, sets levelMax, then opens the map and
 * clicks a tab, so unlock checks see the new value. The tests then press UI buttons and advance
 * the engine in fixed steps. RunUntil polls a condition between steps so waits end once the state
 * appears. BossHp lowers a boss prefab's max HP so fights finish within those waits. Every test
 * ends by asserting that the engine counted no exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests : TestGame
{
    /// <summary>
    /// Checks done before each 0.05-second step and once more after the loop, so it returns true at
    /// once if the condition already holds; a 10-second limit allows about 200 steps.
    /// </summary>
    static bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.05f)
        {
            Engine.Step(0.05f);
        }
        return done();
    }

    /// <summary>
    /// Yields null both when no gameplay controller exists and when no boss has spawned, so waits
    /// can poll it without a null check of their own.
    /// </summary>
    static BossController Boss()
    {
        return GameplayControl.instance == null ? null : GameplayControl.instance.mainBoss;
    }

    /// <summary>
    /// Writes maxHpConst on the prefab in GameDefine's list rather than on a live boss, so it must
    /// run before the fight spawns that boss, as every caller here does.
    /// </summary>
    static void BossHp(int boss, int hp)
    {
        GameDefine.instance.listBossPrefap[boss].GetComponent<BossController>().maxHpConst = hp;
    }

    /// <summary>Menu, Play, and a tab of the level map (0 campaign, 1 endless, 2 boss).</summary>
    void OpenTab(int tab, int levelMax = 1)
    {
        // levelMax is set after Launch and before OpenMap, so the map and its tabs are built with
        // the chosen value.
        Launch();
        GameManager.dataSave.levelMax = new SafeInt(levelMax);
        OpenMap();
        SelectLevelControl.instance.listTabButton[tab].onClick.Invoke();
    }

    /// <summary>Back to the campaign tab and again to this one (the tab's panel enables anew).</summary>
    static void Reopen(int tab)
    {
        SelectLevelControl.instance.listTabButton[0].onClick.Invoke();
        SelectLevelControl.instance.listTabButton[tab].onClick.Invoke();
    }

    static BossMenuControl BossMenu()
    {
        return SelectLevelControl.instance.bossUI.GetComponent<BossMenuControl>();
    }

    static EndlessMenuControl EndlessMenu()
    {
        return SelectLevelControl.instance.endlessUI.GetComponent<EndlessMenuControl>();
    }

    [Fact]
    public void BossFightWinsTheStarAndRewardAndReplayFightsAgain()
    {
        // levelMax 5 opens the first boss; the unlock test shows 4 keeps it locked.
        OpenTab(2, 5);
        BossMenuControl menu = BossMenu();
        Assert.Equal("Iron Crab", menu.tBossName.text);
        Assert.Equal("10", menu.tRewardValue.text);
        Assert.Equal(GameDefine.instance.sprCrystal, menu.iRewardIcon.sprite);
        Assert.Equal("0/4", menu.listCrystalDropText[0].text);
        Assert.Contains("30", menu.listCystalDropPercentText[0].text);
        // With no star earned yet, every star slot shows the empty sprite star0.
        Assert.All(menu.listStar, s => Assert.Equal(menu.star0, s.sprite));
        // bNext and bBack page between bosses, and the name and reward follow the selected one.
        menu.bNext.onClick.Invoke();
        Assert.Equal("Void Hornet", menu.tBossName.text);
        Assert.Equal("5000", menu.tRewardValue.text);
        menu.bBack.onClick.Invoke();
        Assert.Equal("Iron Crab", menu.tBossName.text);

        BossHp(0, 800);
        menu.bEasy.onClick.Invoke();
        // The first boss bullet, tagged BossBull, shows the fight is under way; by then the ship's
        // fire has already cut the boss below its lowered 800 HP.
        Assert.True(RunUntil(() => GameObject.FindGameObjectsWithTag("BossBull").Length > 0, 10f));
        BossController boss = GameplayControl.instance.mainBoss;
        Assert.Equal(0, boss.bossId);
        Assert.True(boss.hp < 800);
        Assert.True(GameDefine.instance.bossHpBar.gameObject.activeInHierarchy);
        // A laser ship (a weapon drop of type 4) hurts the boss by its rays alone.
        PoolManager.Spawn<BonusController>("BonusController", Player.Instance.transform.position, Quaternion.identity).SetType(4);
        // 1.5 seconds lets the ship take the drop; afterwards no object tagged bull exists, so the
        // HP loss measured next can only come from the rays.
        Engine.Run(1.5f, 0.05f);
        Assert.Equal(4, PlayerController.Instance.typeBull);
        Assert.Empty(GameObject.FindGameObjectsWithTag("bull"));
        float hp = boss.hp;
        Engine.Run(0.5f, 0.05f);
        Assert.True(boss.hp < hp);

        // Up to 40 seconds for the weakened boss to die and the win popup to open, which also
        // hides the boss HP bar.
        Assert.True(RunUntil(() => Open(PopupName.POPUP_WIN), 40f));
        Assert.False(GameDefine.instance.bossHpBar.gameObject.activeInHierarchy);
        BossModeSaveData save = GameManager.dataSave.listBossSaveData[0];
        // A first easy win gives one star and the asserted coins, crystals equal to the save's
        // easy drop count, and one boss kill toward the achievement; levelMax stays 5.
        Assert.Equal(1, save.star);
        Assert.Equal(1400, GameManager.dataSave.coin.GetValue());
        Assert.Equal(save.easyCrystalDropCount, GameManager.dataSave.crystal.GetValue());
        Assert.Equal(1, AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_kill_boss).completedValue);
        Assert.Equal(5, GameManager.dataSave.levelMax.GetValue());

        Engine.Run(2f);
        // The popup's gold text is read after two seconds of running and must match the 1400 coins
        // saved.
        Assert.Equal("1400", Popup<PopupWin>(PopupName.POPUP_WIN).tTotalGold.text);
        Popup<PopupWin>(PopupName.POPUP_WIN).bReplay.onClick.Invoke();
        // Replay brings back the boss at the prefab's 800 HP with no popup open and exactly one
        // Boss-tagged object, so the defeated boss is not left behind.
        Assert.True(RunUntil(() => Boss() != null, 6f));
        Engine.Run(0.5f);
        Assert.Empty(Game.OpenPopups());
        Assert.Equal(800, GameplayControl.instance.mainBoss.hp);
        Assert.Single(GameObject.FindGameObjectsWithTag("Boss"));

        // Shot down: the save-me offer is skipped, the lose popup opens and its Replay fights again.
        PoolManager.Spawn<BossBullet>("BossBullet", Player.Instance.transform.position, Quaternion.identity);
        Engine.Run(0.5f);
        Popup<PopupSaveMe>(PopupName.POPUP_SAVE_LIFE).Skip();
        Assert.Equal(new[] { PopupName.POPUP_LOSE }, Game.OpenPopups());
        Engine.Run(2f);
        Popup<PopupLose>(PopupName.POPUP_LOSE).Replay();
        Engine.Run(1f);
        // One second after Replay the old fight is cleared and the new boss not yet spawned; the
        // star won earlier survives the loss.
        Assert.True(Boss() == null);
        Assert.True(RunUntil(() => Boss() != null, 6f));
        Assert.Empty(Game.OpenPopups());
        Assert.Equal(1, GameManager.dataSave.listBossSaveData[0].star);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void BossUnlocksAfterItsLevelAndEachStarOpensTheNextDifficulty()
    {
        OpenTab(2, 4);
        BossMenuControl menu = BossMenu();
        // Resets currentLevel to 0 first, so a true result proves this Play call set level 4 and
        // the requested difficulty.
        Func<int, bool> starts = difficulty =>
        {
            GameManager.currentLevel = 0;
            menu.Play(difficulty);
            return GameManager.currentLevel == 4 && GameManager.difficultLevelCampaign == difficulty;
        };
        // With levelMax 4 the boss is locked: Play changes nothing, its art is black and bBack is
        // hidden.
        Assert.False(starts(1));
        Assert.Equal(new Color(0, 0, 0, 1), menu.aniUi.color);
        Assert.False(menu.bBack.gameObject.activeSelf);

        GameManager.dataSave.levelMax = new SafeInt(5);
        // With levelMax 5 and no stars only difficulty 1 starts; two stars open difficulty 3.
        Assert.True(starts(1));
        Assert.False(starts(2));
        GameManager.dataSave.listBossSaveData[0].star = 2;
        Assert.True(starts(3));
        // The second boss stays locked at levelMax 5: black art, no further bNext, and Play leaves
        // currentLevel at 0.
        menu.bNext.onClick.Invoke();
        Assert.Equal(new Color(0, 0, 0, 1), menu.aniUi.color);
        Assert.False(menu.bNext.gameObject.activeSelf);
        GameManager.currentLevel = 0;
        menu.Play(1);
        Assert.Equal(0, GameManager.currentLevel);
        menu.bBack.onClick.Invoke();
        Assert.Equal(Color.white, menu.aniUi.color);
        // Two stars show as two filled sprites followed by one empty one.
        Assert.Equal(new[] { menu.star1, menu.star1, menu.star0 }, menu.listStar.Select(s => s.sprite));

        // A win on easy keeps the higher star.
        Assert.True(starts(1));
        Engine.Run(4f);
        // The win is forced by setting the state and showing the popup, without a fight; the save
        // keeps star 2 rather than lowering it to the easy result.
        GameManager.gameState = GameState.WIN_POPUP;
        GameplayPopupControl.instance.ShowPopup();
        Engine.Run(1.5f);
        Assert.True(Open(PopupName.POPUP_WIN));
        Assert.Equal(2, GameManager.dataSave.listBossSaveData[0].star);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void ClaimPaysTheFirstClearRewardOnce()
    {
        OpenTab(2, 5);
        // The star set after the map opened is shown only once Reopen rebuilds the panel.
        GameManager.dataSave.listBossSaveData[0].star = 1;
        Reopen(2);
        BossMenuControl menu = BossMenu();
        // Boss 1 has no star, and its visible claim pays no coins.
        menu.bNext.onClick.Invoke();
        Assert.True(menu.bClaim.gameObject.activeInHierarchy);
        menu.bClaim.onClick.Invoke();
        Assert.Equal(0, GameManager.dataSave.coin.GetValue());

        menu.bBack.onClick.Invoke();
        // Boss 0's claim pays its 10 crystals, opens the rewarded popup and hides itself.
        menu.bClaim.onClick.Invoke();
        Assert.Equal(10, GameManager.dataSave.crystal.GetValue());
        Assert.True(Open(PopupName.POPUP_REWARDED));
        Assert.False(menu.bClaim.gameObject.activeInHierarchy);
        Engine.Run(1f);
        // After a quit and relaunch on the same prefs file, claimed is still set, the button stays
        // hidden and the crystals are not paid twice.
        Engine.Quit();
        OpenTab(2, 5);
        Assert.True(GameManager.dataSave.listBossSaveData[0].claimed);
        Assert.False(BossMenu().bClaim.gameObject.activeInHierarchy);
        Assert.Equal(10, GameManager.dataSave.crystal.GetValue());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void CampaignLevel4EndsWithBoss0()
    {
        OpenTab(0, 4);
        BossHp(0, 100);
        // Level 4 is a boss level, reachable with levelMax 4; its boss appears once the wave count
        // reaches 3.
        Level(4).OnClick();
        Engine.Run(1f);
        PopupLevel.instance.Play();
        Assert.True(RunUntil(() => Boss() != null, 60f));
        Assert.Equal(3, GameplayControl.instance.waveCount);
        Assert.Equal(0, GameplayControl.instance.mainBoss.bossId);
        // After the kill a rate popup comes before the win popup; tapping its fifth star lets the
        // win popup open within three seconds.
        Assert.True(RunUntil(() => Open(PopupName.POPUP_RATE), 30f));
        Engine.Run(0.5f);
        Popup<PopupRateControl>(PopupName.POPUP_RATE).listStars[4].onClick.Invoke();
        Assert.True(RunUntil(() => Open(PopupName.POPUP_WIN), 3f));
        Assert.Equal(5, GameManager.dataSave.levelMax.GetValue());
        Assert.Equal(1, GameManager.dataSave.listStage[4].star.GetValue());
        Engine.Run(2f);
        Assert.Equal("1800", Popup<PopupWin>(PopupName.POPUP_WIN).tBossKill.text);
        // bNext moves to level 5, which is not a boss level.
        Popup<PopupWin>(PopupName.POPUP_WIN).bNext.onClick.Invoke();
        Assert.Equal(5, GameManager.currentLevel);
        Assert.False(GameManager.isBossLevel);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void EndlessRunMeetsBoss0AtWave10AndItsEndSavesTheBestAndPays()
    {
        OpenTab(1);
        // 3725 seconds are 1 hour, 2 minutes and 5 seconds, shown as 01:02:05.
        GameManager.dataSave.endlessTime = new SafeInt(3725);
        EndlessMenuControl menu = EndlessMenu();
        Reopen(1);
        Assert.Contains("01:02:05", menu.tTime.text);
        Assert.False(menu.bClaim.gameObject.activeSelf);
        // Zeroed before the run so the best time saved at its end equals this run's time.
        GameManager.dataSave.endlessTime = new SafeInt(0);
        menu.Play();
        Engine.Run(1f);
        Assert.True(Open(PopupName.POPUP_LEVEL));
        PopupLevel.instance.Play();
        BossHp(0, 100);
        // Endless mode reaches boss 0 at wave 10 within 90 seconds; its death moves the run to
        // wave 11 and counts one boss kill.
        Assert.True(RunUntil(() => Boss() != null, 90f));
        Assert.Equal(10, GameplayControl.instance.waveCount);
        Assert.Equal(0, GameplayControl.instance.mainBoss.bossId);
        Assert.True(RunUntil(() => GameplayControl.instance.waveCount == 11, 30f));
        Assert.Equal(1, GameplayControl.instance.endlessBossKilledCount);

        // Enemies that chase the ship also shoot, so a life may already be gone.
        for (int life = GameplayControl.instance.endlessModeLife - 1; life >= 0; life--)
        {
            // Each bullet must cost exactly one life within the following 4.5 seconds, down to
            // none left.
            PoolManager.Spawn<BossBullet>("BossBullet", Player.Instance.transform.position, Quaternion.identity);
            Engine.Run(4.5f, 0.05f);
            Assert.Equal(life, GameplayControl.instance.endlessModeLife);
        }
        Assert.True(Open(PopupName.POPUP_SAVE_LIFE));
        Popup<PopupSaveMe>(PopupName.POPUP_SAVE_LIFE).Skip();
        int time = GameplayControl.instance.time, waves = GameplayControl.instance.waveCount;
        // Expected coins are kills plus 10 per wave plus 100; for example 40 kills at wave 11 give
        // 40 + 110 + 100 = 250.
        int gold = GameplayControl.instance.totalEnemyKilledInOneLevel + 10 * waves + 100;
        Assert.True(Open(PopupName.POPUP_LOSE));
        // By the time the lose popup opens, the wave count and time are saved as the new best and
        // the gold is paid.
        Assert.Equal(waves, GameManager.dataSave.endlessHighestWave.GetValue());
        Assert.Equal(time, GameManager.dataSave.endlessTime.GetValue());
        Assert.Equal(gold, GameManager.dataSave.coin.GetValue());
        Engine.Run(2f);
        Assert.Equal(gold.ToString(), Popup<PopupLose>(PopupName.POPUP_LOSE).tTotalGold.text);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void MilestoneClaimGivesAnEpicChestAndMovesTheBar()
    {
        OpenTab(1);
        // At best wave 45 two milestones are open; each claim gives one epic chest and moves the
        // start value by 20 (0, 20, 40), then the claim hides.
        GameManager.dataSave.endlessHighestWave = new SafeInt(45);
        Reopen(1);
        EndlessMenuControl menu = EndlessMenu();
        Assert.Contains("45", menu.tHighestWave.text);
        Assert.Equal("0", menu.tStartprogressValue.text);
        Assert.True(menu.bClaim.gameObject.activeSelf);
        menu.bClaim.onClick.Invoke();
        Assert.Equal(1, GameManager.dataSave.chestEpicCount.GetValue());
        Assert.Equal("20", menu.tStartprogressValue.text);
        Assert.True(menu.bClaim.gameObject.activeSelf);
        menu.bClaim.onClick.Invoke();
        Assert.Equal(2, GameManager.dataSave.chestEpicCount.GetValue());
        Assert.Equal("40", menu.tStartprogressValue.text);
        Assert.Equal("60", menu.tEndProgressValue.text);
        Assert.False(menu.bClaim.gameObject.activeSelf);
        // The fill 0.25 matches (45 - 40) / (60 - 40).
        Assert.Equal(0.25f, menu.iProgressBarValue.fillAmount, 3);
        Assert.Equal(0, Engine.exceptionCount);
    }
}
