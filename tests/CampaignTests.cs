/*
 * Drives the campaign flow through the public game API and simulated input: the level map, the
 * level popup with its difficulty, stars and boosters, the start-ship picker, whole rounds up to
 * the win popup, save-me and lose, pause, wave data loading and win gold. Each fact starts with
 * Launch, edits GameManager.dataSave directly to set up a state, then advances the game with
 * Engine.Step or Engine.Run. Screen taps go through ScreenPoint, which turns a world point into
 * mouse coordinates. Saved results are checked after GameManager.LoadData reloads them, and each
 * fact ends by asserting that no exception was logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Builds on TestGame, which supplies Launch, OpenLevel, Level, Open, Popup and the Engine and
/// Input drivers used throughout.
/// </summary>
public class CampaignTests : TestGame
{
    /// <summary>Where the orthographic main camera draws a world point (Camera.WorldToScreenPoint).</summary>
    static Vector3 ScreenPoint(Vector3 world)
    {
        Camera cam = Camera.main;
        // The orthographic view is 2 * orthographicSize world units high and that times cam.aspect
        // wide; a point offset from the camera is scaled to a 0..1 fraction of the view, shifted
        // by 0.5 and multiplied by the screen size. A point at the camera position lands at
        // (Screen.width / 2, Screen.height / 2), and one half a view-height above it lands at the
        // top edge.
        float h = 2f * cam.orthographicSize;
        Vector3 c = cam.transform.position;
        return new Vector3(((world.x - c.x) / (h * cam.aspect) + 0.5f) * Screen.width, ((world.y - c.y) / h + 0.5f) * Screen.height, 0f);
    }

    static void Tap(Vector3 world)
    {
        // A press for one frame, then a release 5 pixels away on the next frame, so the game sees
        // a separate down and up event.
        Vector3 p = ScreenPoint(world);
        Input.SetMouse(p, true);
        Engine.Step();
        Input.SetMouse(p + new Vector3(5f, 5f, 0f), false);
        Engine.Step();
    }

    static ItemModule Item(ItemType type)
    {
        // First throws if the open level popup lists no item of that type, so PopupLevel must
        // already be open.
        return PopupLevel.instance.listItems.First(i => i.type == type);
    }

    /// <summary>Play in that popup: after 4 s the ship is in and the game is PLAYING.</summary>
    static void PlayLevel(int level)
    {
        OpenLevel(level);
        PopupLevel.instance.Play();
        // Four seconds covers the ship flying in before the gameplay checks start.
        Engine.Run(4f);
    }

    [Fact]
    public void LevelMapShowsProgressAndATapOpensTheLevelPopup()
    {
        Launch();
        // Level 2 as the highest reached, with 2 stars on level 1, gives three button states:
        // passed (sprite 1), current (sprite 2) and locked (sprite 0).
        GameManager.dataSave.levelMax = new SafeInt(2);
        GameManager.dataSave.listStage[1].star = new SafeInt(2);
        MenuControl.instance.Play();
        Engine.Run(2f);
        Assert.Equal(GameWindow.GW_SELECT_LEVEL, WindowManager.GetOpeningWindow());
        SelectLevelControl select = SelectLevelControl.instance;
        Assert.Equal("2", select.tTotalStar.text);
        Assert.Equal(GameDefine.instance.listMapLevelButtonSprite[1], Level(1).render.sprite);
        Assert.Equal(GameDefine.instance.listMapLevelButtonSprite[2], Level(2).render.sprite);
        Assert.Equal(GameDefine.instance.listMapLevelButtonSprite[0], Level(3).render.sprite);
        Assert.Equal(2, Level(1).listStars.Count(s => s.gameObject.activeSelf));

        // The first tab starts highlighted; the second tab swaps the level buttons for the endless
        // UI, and the first tab brings them back.
        Assert.Equal(select.sprTabHighlight, select.listTabButton[0].image.sprite);
        select.listTabButton[1].onClick.Invoke();
        Assert.Equal(select.sprTab, select.listTabButton[0].image.sprite);
        Assert.False(select.levelButtonGroup.activeSelf);
        Assert.True(select.endlessUI.activeSelf);
        select.listTabButton[0].onClick.Invoke();
        Assert.True(select.levelButtonGroup.activeSelf);

        // A tap on the locked level 3 opens nothing, while a tap on the current level 2 opens its
        // popup and sets currentLevel.
        Tap(Level(3).transform.position);
        Engine.Run(0.5f);
        Assert.Empty(Game.OpenPopups());
        Tap(Level(2).transform.position);
        Engine.Run(0.5f);
        Assert.True(Open(PopupName.POPUP_LEVEL));
        Assert.Equal(2, GameManager.currentLevel);

        // With every level unlocked, a locked level opens too.
        PopupLevel.instance.Close();
        // The flag is cleared right after the click, so it only affects this one call.
        GameManager.isUnlockAll = true;
        Level(3).OnClick();
        GameManager.isUnlockAll = false;
        Assert.Equal(3, GameManager.currentLevel);
        Assert.True(Open(PopupName.POPUP_LEVEL));
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void LevelPopupDifficultyStarRequirementBoostersAndBuying()
    {
        Launch();
        // 1500 coins pays for one item at 1000 and leaves 500, too few for a second one further
        // down.
        GameManager.dataSave.coin = new SafeInt(1500);
        GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number = new SafeInt(1);
        OpenLevel(1);
        PopupLevel popup = PopupLevel.instance;
        // The start-ship item does not show the "don't have" background.
        Assert.NotSame(GameDefine.instance.sprItemBgDontHave, Item(ItemType.IT_START_SHIP).GetComponent<Button>().image.sprite);
        Assert.False(popup.bBackDifficult.gameObject.activeSelf);
        // Two presses take the difficulty from 1 to 3, where Next hides itself. Level 1 at
        // difficulty 3 needs 20 stars, so Play with an empty save shows the notify popup instead
        // of starting.
        popup.bNextDifficult.onClick.Invoke();
        popup.bNextDifficult.onClick.Invoke();
        Assert.Equal(3, GameManager.difficultLevelCampaign);
        Assert.EndsWith(" 20", popup.tRequireStar.text);
        Assert.False(popup.bNextDifficult.gameObject.activeSelf);
        popup.Play();
        Assert.True(Open(PopupName.POPUP_NOTIFY));
        Assert.Contains("20", Popup<PopupNotifyControl>(PopupName.POPUP_NOTIFY).tInfo.text);
        PopupManager.instance.HidePopup(PopupName.POPUP_NOTIFY);
        popup.bBackDifficult.onClick.Invoke();
        popup.bBackDifficult.onClick.Invoke();
        Assert.Equal(1, GameManager.difficultLevelCampaign);
        Assert.EndsWith(" 0", popup.tRequireStar.text);

        // Select, deselect, select again and close: the stock comes back each time.
        Button missile = Item(ItemType.IT_MISSILE).GetComponent<Button>();
        // Selecting the missile takes its one unit out of stock and sets isUsingMissile;
        // deselecting puts it back.
        missile.onClick.Invoke();
        Assert.Equal(0, GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number.GetValue());
        Assert.True(GameManager.isUsingMissile);
        missile.onClick.Invoke();
        Assert.Equal(1, GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number.GetValue());
        // It is selected again and then the popup closes, and the stock of 1 is still there
        // afterwards.
        missile.onClick.Invoke();
        popup.Close();
        Assert.Equal(1, GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number.GetValue());

        // No stock: the buy popup; Buy takes 1000 coins and adds one; too few coins: the notify popup.
        Level(1).OnClick();
        // Shield has no stock, so its button opens the buy popup. Buy takes 1000 of the 1500 coins
        // and shows x 1.
        Item(ItemType.IT_SHIELD).GetComponent<Button>().onClick.Invoke();
        Assert.True(Open(PopupName.POPUP_BUY_ITEM));
        PopupBuyItemControl.instance.Buy();
        Assert.False(Open(PopupName.POPUP_BUY_ITEM));
        Assert.Equal(500, GameManager.dataSave.coin.GetValue());
        Assert.Equal("x 1", Item(ItemType.IT_SHIELD).tQuantity.text);
        // With 500 left, Buy for power shows the notify popup and leaves the coins unchanged;
        // NoBuy then closes the buy popup.
        Item(ItemType.IT_POWER).GetComponent<Button>().onClick.Invoke();
        PopupBuyItemControl.instance.Buy();
        Assert.True(Open(PopupName.POPUP_NOTIFY));
        Assert.Equal(500, GameManager.dataSave.coin.GetValue());
        PopupManager.instance.HidePopup(PopupName.POPUP_NOTIFY);
        PopupBuyItemControl.instance.NoBuy();

        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void AStartShipFromItsPopupFliesTheLevelAndItsLaserKillsThroughRaycasts()
    {
        Launch();
        // One unit of ship 4 in stock. Ship 3 has none, so picking it opens the buy popup instead
        // of choosing it.
        GameManager.GetShipSaveInfo(4, 0).itemCount = new SafeInt(1);
        OpenLevel(1);
        Item(ItemType.IT_START_SHIP).GetComponent<Button>().onClick.Invoke();
        Assert.True(Open(PopupName.POPUP_SELECT_START_SHIP));
        PopupSelectStartShipControl ships = PopupSelectStartShipControl.instance;
        ships.listShipItems.First(s => s.id == 3).GetComponent<Button>().onClick.Invoke();
        Assert.True(Open(PopupName.POPUP_BUY_ITEM));
        PopupBuyItemControl.instance.NoBuy();
        ships.listShipItems.First(s => s.id == 4).GetComponent<Button>().onClick.Invoke();
        Assert.False(Open(PopupName.POPUP_SELECT_START_SHIP));
        Assert.Equal(4, GameManager.startShipId);

        PopupLevel.instance.Play();
        Engine.Run(4f);
        // The played ship fires bullet type 4, and the one stocked unit is used up.
        Assert.Equal(4, PlayerController.Instance.typeBull);
        Assert.Equal(0, GameManager.GetShipSaveInfo(4, 0).itemCount.GetValue());
        // Steps up to 900 frames until the first score; the first kill is worth 30 and the bullet
        // type stays 4 after it.
        for (int i = 0; i < 900 && GameplayControl.instance.score.GetValue() == 0; i++)
        {
            Engine.Step();
        }
        Assert.Equal(30, GameplayControl.instance.score.GetValue());
        Assert.Equal(4, PlayerController.Instance.typeBull);

        // A pooled bullet last fired as type 30 (rising gravity) flies straight as a sub-bullet.
        BulletController bullet = PoolManager.Spawn<BulletController>("BulletController", new Vector3(0f, -4f, 0f), Quaternion.identity);
        // A pooled bullet set up with the last argument 30; the velocity check below uses a
        // precision of 3 decimal places.
        bullet.setBull(null, 8, 1f, 10f, null, 30);
        bullet.setBullet(1f, 10f);
        Engine.Run(0.2f);
        Assert.Equal(5f, bullet.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(0, Engine.exceptionCount);
    }

    static void Hit(Player player)
    {
        // An enemy bullet placed on the ship. Two steps let the physics contact and the game's
        // handling of it both run.
        PoolManager.Spawn<EnemyBullet>("EnemyBullet", player.transform.position, Quaternion.identity);
        Engine.Step();
        Engine.Step();
    }

    static int ActiveEnemies()
    {
        // Counts Enemy components under the pool's active group, which PoolManager.GetGroup gets
        // or creates.
        return PoolManager.GetGroup(true, "Enemy_Active_Group").GetComponentsInChildren<Enemy>().Length;
    }

    [Fact]
    public void Level1PlaysItsRoundsToTheWinPopupAndSavesTheResults()
    {
        Launch();
        DailyQuestSaveModule quest = GameManager.dataSave.listDailyQuest[0];
        // The first daily quest becomes the campaign-victory quest at 0, so the win's effect on it
        // can be read back.
        quest.id = IDDailyQuest.CAMPAIN_GET_VICTORY_2_TIME;
        quest.value = 0;
        OpenLevel(1);
        PopupLevel.instance.Play();
        Engine.Run(0.6f);
        Assert.Equal(GameWindow.GW_PLAY, WindowManager.GetOpeningWindow());
        Text banner = GameplayPopupControl.instance.tWaveName;
        HashSet<string> rounds = new HashSet<string>();
        // Up to 3600 frames (one minute at 60 per second) until the win popup. The set keeps each
        // banner text once, however many frames it shows for.
        for (int i = 0; i < 3600 && !Open(PopupName.POPUP_WIN); i++)
        {
            Engine.Step();
            if (banner.gameObject.activeInHierarchy)
            {
                rounds.Add(banner.text);
            }
        }
        // The set has no order, so it is sorted before the comparison.
        Assert.Equal(new[] { "Round 1/3", "Round 2/3", "Round 3/3" }, rounds.OrderBy(r => r));
        Assert.Equal("270", GameplayPopupControl.instance.tScore.text);
        // By the win the ship has flown up to at least y = 10.
        Assert.True(Player.Instance.transform.position.y >= 10f);
        // The background scrolls down and its images wrap around the camera.
        Assert.All(LoopBackgroundControl.instance.listBgImage, i => Assert.InRange(i.transform.position.y, -20f, 40f));
        Engine.Run(1.5f);
        PopupWin win = Popup<PopupWin>(PopupName.POPUP_WIN);
        Assert.Equal("1030", win.tTotalGold.text);

        // Reloading from storage shows that the coins, stars, levelMax, quest and achievements
        // were saved and are not just held in memory.
        GameManager.LoadData();
        Assert.Equal(1030, GameManager.dataSave.coin.GetValue());
        Assert.Equal(1, GameManager.dataSave.listStage[1].star.GetValue());
        Assert.Equal(2, GameManager.dataSave.levelMax.GetValue());
        Assert.Equal(1, GameManager.dataSave.listDailyQuest[0].value);
        // The win counts once as a campaign victory, and the pass-level achievement reaches 2.
        Assert.Equal(1, AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_get_victory_campaign).completedValue);
        Assert.Equal(2, AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_pass_level).completedValue);

        // Next: the map, where the popup of the newly opened level shows by itself.
        win.bNext.onClick.Invoke();
        Engine.Run(2.5f);
        Assert.Equal(GameWindow.GW_SELECT_LEVEL, WindowManager.GetOpeningWindow());
        Assert.True(Open(PopupName.POPUP_LEVEL));
        Assert.Equal(2, GameManager.currentLevel);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void MissileAndShieldBoostersWorkFromTheirButtonsAndBonusesArePickedUp()
    {
        Launch();
        GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number = new SafeInt(1);
        GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_SHIELD].number = new SafeInt(1);
        OpenLevel(1);
        // Both boosters are selected in the popup before Play, so the ship starts the level
        // holding them.
        Item(ItemType.IT_MISSILE).GetComponent<Button>().onClick.Invoke();
        Item(ItemType.IT_SHIELD).GetComponent<Button>().onClick.Invoke();
        PopupLevel.instance.Play();
        Engine.Run(7f);
        Player player = Player.Instance;
        Assert.True(ActiveEnemies() > 0);

        // A drag of the ship; on release the held boosters show their buttons and time slows.
        Vector3 p = ScreenPoint(player.transform.position);
        Input.SetMouse(p, true);
        Engine.Step();
        Input.SetMouse(p + new Vector3(40f, 0f, 0f), true);
        Engine.Step();
        Input.SetMouse(p + new Vector3(40f, 0f, 0f), false);
        Engine.Run(0.5f);
        Assert.True(player.transform.position.x > 0.3f);
        Assert.True(Time.timeScale < 1f);
        // The missile clears every active enemy and sets the time scale back to 1.
        player.btUseItemMissile.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, ActiveEnemies());
        Assert.Equal(1f, Time.timeScale);
        // With the shield item active, a hit leaves the game in PLAYING.
        player.btUseItemShield.GetComponent<Button>().onClick.Invoke();
        Assert.True(player.shieldItem.activeSelf);
        Hit(player);
        Assert.Equal(GameState.PLAYING, GameManager.gameState);

        // Bonuses the ship picks up (the kills' own drops cleared first): 9 raises the bullet level,
        // 0..8 change the ship, 10 is super power.
        int level = player.playerCtrl.levelBull;
        // Types are applied one at a time in this order, so the checks below see the combined
        // effect: one more bullet level, ship type 2 and super power.
        int[] types = { 9, 2, 10 };
        foreach (int type in types)
        {
            // Removes bonuses already on screen so that only the one spawned here can be picked
            // up.
            PoolManager.ClearAll<BonusController>();
            PoolManager.Spawn<BonusController>("BonusController", player.transform.position + Vector3.up * 0.5f, Quaternion.identity).SetType(type);
            Engine.Step();
            Engine.Step();
        }
        Assert.Equal(level + 1, player.playerCtrl.levelBull);
        Assert.Equal(2, player.playerCtrl.typeBull);
        Assert.True(player.playerCtrl.super);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void HitsOpenSaveMeContinuesReviveShieldedThenLoseAndReplay()
    {
        Launch();
        // bBuy1 costs 2000 here: 2500 drops to 500.
        GameManager.dataSave.coin = new SafeInt(2500);
        PlayLevel(1);
        Player player = Player.Instance;
        Hit(player);
        Assert.True(Open(PopupName.POPUP_SAVE_LIFE));
        Assert.False(player.gameObject.activeSelf);
        PopupSaveMe save = Popup<PopupSaveMe>(PopupName.POPUP_SAVE_LIFE);
        Assert.True(save.bBuy1.gameObject.activeSelf && save.bBuy2.gameObject.activeSelf);
        // bBuy2 does not revive; it shows the notify popup, which is then closed.
        save.bBuy2.onClick.Invoke();
        Assert.True(Open(PopupName.POPUP_NOTIFY));
        PopupManager.instance.HidePopup(PopupName.POPUP_NOTIFY);

        save.bBuy1.onClick.Invoke();
        Assert.Equal(500, GameManager.dataSave.coin.GetValue());
        Assert.False(Open(PopupName.POPUP_SAVE_LIFE));
        // The revived ship comes back with the rebirth shield, so a hit 2.5 s later does not end
        // the game.
        Assert.True(player.gameObject.activeSelf && player.shieldRebirth.activeSelf);
        Engine.Run(2.5f);
        Assert.Equal(GameState.PLAYING, GameManager.gameState);
        Hit(player);
        Assert.Equal(GameState.PLAYING, GameManager.gameState);

        // Once the rebirth shield is gone, the next hit offers only the video, and the one after loses.
        Engine.Run(2f);
        // The 2 s wait lets the rebirth shield run out. With 500 coins bBuy1 is now hidden, and
        // bBuy3 revives by video.
        Hit(player);
        Assert.True(Open(PopupName.POPUP_SAVE_LIFE));
        Assert.False(save.bBuy1.gameObject.activeSelf);
        save.bBuy3.onClick.Invoke();
        Engine.Run(3f);
        Assert.Equal(GameState.PLAYING, GameManager.gameState);
        Assert.True(player.gameObject.activeSelf);
        Engine.Run(2f);
        // After the video revive, the next hit goes straight to the lose popup and skips save-me.
        Hit(player);
        Assert.True(Open(PopupName.POPUP_LOSE));
        Assert.False(Open(PopupName.POPUP_SAVE_LIFE));

        // Replay: the level popup, a new game, where Skip on the first save-me loses.
        Engine.Run(1.5f);
        // Replay reopens the level popup, and a new game starts with bBuy1 offered again. Skip on
        // that first save-me goes to lose.
        Popup<PopupLose>(PopupName.POPUP_LOSE).Replay();
        Assert.True(Open(PopupName.POPUP_LEVEL));
        PopupLevel.instance.Play();
        Engine.Run(4f);
        Hit(player);
        Assert.True(save.bBuy1.gameObject.activeSelf);
        save.Skip();
        Assert.True(Open(PopupName.POPUP_LOSE));
        Assert.False(Open(PopupName.POPUP_SAVE_LIFE));
        Assert.Equal(0, Engine.exceptionCount);
    }

    static ShipDieEffect Effect()
    {
        // Spawns a pooled die effect at the origin; the pause fact calls it twice to fill that
        // pool.
        return PoolManager.Spawn<ShipDieEffect>("ShipDieEffect", new Vector3(0f, 0f, 0f), Quaternion.identity);
    }

    [Fact]
    public void PauseStopsTheGameEscapeResumesAndMainMenuSaves()
    {
        Launch();
        PlayLevel(1);
        // Escape opens the pause popup and sets timeScale to 0, and the gameplay time does not
        // change over 2 s.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(Open(PopupName.POPUP_PAUSE));
        Assert.Equal(0f, Time.timeScale);
        int time = GameplayControl.instance.time;
        Engine.Run(2f);
        Assert.Equal(time, GameplayControl.instance.time);
        // Escape again closes the pause popup; 1.1 s later the gameplay time has moved on.
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.False(Open(PopupName.POPUP_PAUSE));
        Assert.Equal(GameState.PLAYING, GameManager.gameState);
        Engine.Run(1.1f);
        Assert.True(GameplayControl.instance.time > time);

        Button pause = GameDefine.instance.gameplayPauseButton.GetComponent<Button>();
        PopupPause popup = Popup<PopupPause>(PopupName.POPUP_PAUSE);
        // The gameplay pause button sets the time scale to 0, and Resume sets it back to 1.
        pause.onClick.Invoke();
        Assert.Equal(0f, Time.timeScale);
        popup.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.PLAYING, GameManager.gameState);
        pause.onClick.Invoke();
        Assert.Equal(GameState.PAUSING, GameManager.gameState);
        // Set while paused, so after the reload the value shows that MainMenu saved the data.
        GameManager.dataSave.coin = new SafeInt(777);
        // Leaving the game returns every pooled object, also of a pool that is all in use.
        ShipDieEffect[] effects = { Effect(), Effect() };
        // Both effects are inactive right after MainMenu, before any frame runs.
        popup.MainMenu();
        Assert.All(effects, e => Assert.False(e.gameObject.activeSelf));
        Engine.Run(1.2f);
        Assert.Equal(GameWindow.GW_MENU, WindowManager.GetOpeningWindow());
        Assert.Equal(1f, Time.timeScale);
        GameManager.LoadData();
        Assert.Equal(777, GameManager.dataSave.coin.GetValue());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void EnemiesThatFlyAtTheShipShootAtIt()
    {
        Launch();
        // levelMax 3 lets level 3 open without the unlock flag.
        GameManager.dataSave.levelMax = new SafeInt(3);
        OpenLevel(3);
        PopupLevel.instance.Play();
        // Round 1 of level 3: enemies that fly at the ship, with isFire false in their data.
        GameObject bullets = PoolManager.GetGroup(true, "EnemyBullet_Active_Group");
        // Up to 480 frames until an enemy bullet shows up in the active group; the wave count
        // shows this is still round 1.
        for (int i = 0; i < 480 && bullets.GetComponentsInChildren<EnemyBullet>().Length == 0; i++)
        {
            Engine.Step();
        }
        Assert.Equal(1, GameplayControl.instance.waveCount);
        Assert.NotEmpty(bullets.GetComponentsInChildren<EnemyBullet>());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void LoadDataCountsEnemyConfigAndStoneWavesUpToTheFirstMissingOne()
    {
        Launch();
        // LoadData returns the number of waves loaded for a level: 3 for levels 1, 2 and 4, and 0
        // for level 5.
        Assert.Equal(3, LoadGameData.LoadData(1));
        Assert.Equal(3, LoadGameData.LoadData(2));
        Assert.Equal(3, LoadGameData.LoadData(4));
        Assert.Equal(0, LoadGameData.LoadData(5));
        // Level 2 wave 2 is the same list instance as level 1 wave 2, which holds 6 enemies, and
        // level 1 loads no wave 3.
        Assert.Same(GameManager.EnemyDataDict[1][2], GameManager.EnemyDataDict[2][2]);
        Assert.Equal(6, GameManager.EnemyDataDict[2][2].Count);
        Assert.Equal(5, GameManager.StoneDataDict[2][3].Count);
        Assert.False(GameManager.EnemyDataDict[1].ContainsKey(3));

        // Test data (tests/Resources), level 90: stones; two configs shifting those stones by 1; a config
        // giving level 1 wave 1 boss hp; a config whose source is missing, which ends the count.
        Assert.Equal(4, LoadGameData.LoadData(90));
        // Stones at x 0.5 in wave 1 are at 1.5 in waves 2 and 3, the shift of 1. Wave 4 gives
        // level 90 a boss hp of 500, while level 1 wave 1 keeps hp 3.
        Assert.Equal(0.5f, GameManager.StoneDataDict[90][1][0].x);
        Assert.Equal(1.5f, GameManager.StoneDataDict[90][2][0].x);
        Assert.Equal(1.5f, GameManager.StoneDataDict[90][3][0].x);
        Assert.Equal(500, GameManager.EnemyDataDict[90][4][0].hp);
        Assert.Equal(3, GameManager.EnemyDataDict[1][1][0].hp);
        // Wave 5 fails to load, so the count for level 90 stops at 4.
        Assert.False(LoadGameData.LoadWave(90, 5));
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void RequiredStarsAndTheDefaultDifficultyFollowTheLevelAndItsStars()
    {
        Launch();
        // Rows are level, difficulty and the required stars GetRequireStar must return.
        int[,] table = { { 1, 1, 0 }, { 5, 2, 10 }, { 6, 2, 20 }, { 3, 3, 20 }, { 4, 3, 30 } };
        for (int i = 0; i < table.GetLength(0); i++)
        {
            Assert.Equal(table[i, 2], GameManager.GetRequireStar(table[i, 0], table[i, 1]));
        }
        // Level 1 with 3 stars opens at difficulty 3 (Hard); level 2 with 1 star opens at 2.
        GameManager.dataSave.levelMax = new SafeInt(3);
        GameManager.dataSave.listStage[1].star = new SafeInt(3);
        GameManager.dataSave.listStage[2].star = new SafeInt(1);
        OpenLevel(1);
        Assert.Equal(3, GameManager.difficultLevelCampaign);
        Assert.Equal("Hard", PopupLevel.instance.tDificult.text);
        PopupLevel.instance.Close();
        Level(2).OnClick();
        Assert.Equal(2, GameManager.difficultLevelCampaign);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void WinGoldOfAReplayedBossLevelAtHardWithDoubleGold()
    {
        Launch();
        // Hard on level 4 needs 30 stars: levels 1..10 passed with 3 each.
        GameManager.dataSave.levelMax = new SafeInt(11);
        for (int i = 1; i <= 10; i++)
        {
            GameManager.dataSave.listStage[i].star = new SafeInt(3);
        }
        GameManager.dataSave.isDoubleGoldForever = true;
        OpenLevel(4);
        // A replay (star 3 = difficulty 3) pays 10 a level: ((4 + 9) * 10 + (9 + 4) * 3 waves) * 1.5 for hard.
        Assert.Equal("Award 253 Gold", PopupLevel.instance.tAward.text);
        PopupLevel.instance.Play();
        Engine.Run(4f);
        // Sets the state and calls ShowPopup as the game does at the end of a round, without
        // playing the waves.
        GameManager.gameState = GameState.WIN_POPUP;
        GameplayPopupControl.instance.ShowPopup();
        Engine.Run(1.5f);
        PopupWin win = Popup<PopupWin>(PopupName.POPUP_WIN);
        Assert.Equal("253", win.tGold.text);
        // The boss level adds 1000 + (4 + 4) * 10; double gold doubles the total.
        Assert.Equal("1080", win.tBossKill.text);
        // (253 + 1080) * 2 = 2666; the popup total and the saved coins agree.
        Assert.Equal("2666", win.tTotalGold.text);
        Assert.Equal(2666, GameManager.dataSave.coin.GetValue());
        // A replay leaves levelMax at 11 and the stars of level 4 at 3.
        Assert.Equal(11, GameManager.dataSave.levelMax.GetValue());
        Assert.Equal(3, GameManager.dataSave.listStage[4].star.GetValue());
        // Upgrade goes to the menu window with the upgrade-ship popup open.
        win.Upgrade();
        Engine.Run(1.5f);
        Assert.Equal(GameWindow.GW_MENU, WindowManager.GetOpeningWindow());
        Assert.True(Open(PopupName.POPUP_UPGRADE_SHIP));
        Assert.Equal(0, Engine.exceptionCount);
    }
}
