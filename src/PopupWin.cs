/*
 * Victory popup: each enable computes the level's gold reward and updates boss stars and crystal
 * drops, daily quests, achievements, campaign progress and coins, then saves the game. After that,
 * a coroutine reveals the result rows one by one. The menu, upgrade, next and replay handlers do
 * nothing until that reveal ends. When an ad is ready, an enable may show one of two reward
 * offers, and disabling hides both.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class PopupWin : MonoBehaviour
{

    int gold;    //+ vang co ban khi hoan thanh ma
    /// <summary>
    /// Level gold plus boss gold, doubled when isDoubleGoldForever is set; this is the amount
    /// credited and shown.
    /// </summary>
    int totalGold;
    int bossGold;   //+ vang khi diet boss
    public Button bNext;
    public Button bReplay;
    /// <summary>
    /// False from enable until ResultEffect finishes; the four button handlers return early while
    /// it is false.
    /// </summary>
    bool canGoOut;

    public Sprite sprNext;
    public Sprite sprReplay;

    public Text tTitle;
    public Text tTimeTitle;
    public Text tGoldTile;
    public Text tBossTitle;
    public Text tTotalGoldTitle;

    public GameObject bBonus;
    public ButtonX2 buttonX2;

    /// <summary>
    /// Slot in the saved boss list, used only in boss mode.
    /// </summary>
    private int bossLevel;

    public Text tTime;
    public Text tGold;
    public Text tBossKill;
    public Text tTotalGold;

    void InitText()
    {
        // Titles are fetched on every enable, so a language change shows on the next win.
        tTitle.text = LanguageManager.GetText(LanguageKey.popup_victory);
        tTimeTitle.text = LanguageManager.GetText(LanguageKey.msg_time);
        tGoldTile.text = LanguageManager.GetText(LanguageKey.msg_gold);
        tBossTitle.text = LanguageManager.GetText(LanguageKey.msg_boss_kill);
        tTotalGoldTitle.text = LanguageManager.GetText(LanguageKey.msg_total_gold);
    }

    void OnDisable()
    {
        bBonus.SetActive(false);
        buttonX2.gameObject.SetActive(false);
    }

    // Use this for initialization
    void OnEnable()
    {
        InitText();
        SUGame.Get<SUAnalytics>().LevelComplete(GameManager.currentLevel);
        // Remembers the won level so Replay can restore it after Next has advanced currentLevel.
        GameManager.currentLevelTemp = GameManager.currentLevel;
        // Only campaign shows the Next button; endless and boss hide it.
        switch(GameManager.currentGameMode)
        {
            case GameMode.CAMPAIGN:
                bNext.gameObject.SetActive(true);
                break;
            case GameMode.ENDLESS:
                bNext.gameObject.SetActive(false);
                break;
            case GameMode.BOSS:
                bNext.gameObject.SetActive(false);
                break;
        }
        canGoOut = false;
        SoundManager.instance.StopMusic();
        SoundManager.instance.PlaySoundOnly(AudioClipType.VICTORY_1);
        PlayerController.Instance.StopSlowMotionEffect();
        // Result rows start hidden; SetText shows each one when the coroutine reaches it.
        tTime.transform.parent.gameObject.SetActive(false);
        tGold.transform.parent.gameObject.SetActive(false);
        tBossKill.transform.parent.gameObject.SetActive(false);
        tTotalGold.transform.parent.gameObject.SetActive(false);
        GameplayControl.instance.CancelAllInvokeMethod();
        StartCoroutine(ResultEffect());
        // Compares this level's saved star with the chosen difficulty: a star below it gives 100,
        // otherwise 10. For example, star 1 at difficulty 2 gives 100, and star 3 at difficulty 2
        // gives 10. This runs in every mode.
        int goldMultiplier = GameManager.dataSave.listStage[GameManager.currentLevel].star.GetValue() < GameManager.difficultLevelCampaign ? 100 : 10;//nueu level nay chua pass thi la 100, a level da pass roi thi la 10
        bossGold = 0;
        if(GameManager.isBossLevel)
        {
            // Example: boss level 8 with goldMultiplier = 100 gives 1000 + 12 * 100 = 2200.
            bossGold = 1000 + (GameManager.currentLevel + 4) * goldMultiplier;//tinh boss level trong campaign
        }

        if (GameManager.currentLevel < 41)
        {
            // Example: level 10 with goldMultiplier = 100 gives 19 * 100 = 1900.
            gold = (GameManager.currentLevel + 9) * goldMultiplier;//tinh vang level theo do kho, o day 41 cap la 40 nen minus 1: goldMultiplier * 50 
        }
        else
        {
            // Integer division: level 45 with goldMultiplier = 10 gives (22 + 30) * 10 = 520.
            gold = (GameManager.currentLevel / 2 + 30) * goldMultiplier;//neu vuot qua level 40 thi chuyen sang cong thuc nay.
        }
        //+) Vang thu duoc voi khi diet quai thuong
        gold += (9 + GameManager.currentLevel) * GameplayControl.instance.maxWave;//day
        // Each difficulty step above 1 adds 25%, and the cast truncates. Level 10 with 10 waves
        // gives 1900 + 19 × 10 = 2090, and at difficulty 3 that becomes 2090 × 1.5 = 3135.
        gold = (int)(gold * (1 + (GameManager.difficultLevelCampaign - 1) * 0.25f));//do khó của game campaign
        //+) Vang thu duoc khi diet boss
        if (GameManager.currentGameMode == GameMode.BOSS)
        {
            // Boss mode discards level gold and replaces any boss gold set above, so the reward is
            // boss gold alone.
            gold = 0;
            // Maps the level to a boss slot: level 8 gives 8 / 4 - 1 = 1. Slots outside 0 to 49
            // fall back to 0 on the next line.
            bossLevel = GameManager.currentLevel / 4 - 1;
            bossLevel = bossLevel >= 0 && bossLevel < 50 ? bossLevel : 0;
            int fullRewardDifficulty = GameManager.dataSave.listBossSaveData[bossLevel].star + 1;
            // A full reward needs a difficulty above the boss's saved star, so star 1 needs
            // difficulty 2 or more. At difficulty 2, level 8 and multiplier 100, the full reward
            // is 1000 + 500 + 800 = 2300; otherwise it is 100 + 800 = 900.
            if (GameManager.difficultLevelCampaign >= fullRewardDifficulty)
            {     
                bossGold = 1000 + (GameManager.difficultLevelCampaign - 1) * 500 + GameManager.currentLevel * goldMultiplier;
            }
            else
            {
                bossGold = 100 + GameManager.currentLevel * goldMultiplier;
            }
        }
        totalGold = gold + bossGold;
        if (GameManager.dataSave.isDoubleGoldForever)
        {
            // Doubles the sum: 2300 becomes 4600.
            totalGold += totalGold;
        }
        if (GameManager.currentGameMode == GameMode.CAMPAIGN)
        {
            AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_get_victory_campaign).completedValue++;

            //update daily quest thang 1 lan trong campaign
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.CAMPAIN_GET_1000_GOLD, totalGold);
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.CAMPAIN_GET_VICTORY_2_TIME, 1);
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.CAMPAIN_KILL_1000_ALIEN, GameplayControl.instance.totalEnemyKilledInOneLevel);
        }
        else if(GameManager.currentGameMode == GameMode.ENDLESS)
        {
            //update daily quest thang 1 trong endless
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.ENDLESS_GET_1000_GOLD, totalGold);
        }
        else if(GameManager.currentGameMode == GameMode.BOSS)
        {
            // Recomputed without the fallback to 0, so an out-of-range slot skips the star,
            // crystal and quest updates.
            int bossIndex = GameManager.currentLevel / 4 - 1;
            if(bossIndex >= 0 && bossIndex < 50)
            {
                float dropPercent = GameManager.bossInfo.bossInfo[bossIndex].easyCrystalDropPercent;
                // Each case raises the star and switches to that difficulty's drop chance and cap.
                // A difficulty other than 1 to 3 changes neither, but the gold quest below still
                // counts.
                switch (GameManager.difficultLevelCampaign)
                {
                    case 1:
                        // Star rises to the current difficulty; a lower-difficulty win keeps a
                        // saved higher star.
                        GameManager.dataSave.listBossSaveData[bossIndex].star = System.Math.Max(GameManager.dataSave.listBossSaveData[bossIndex].star, 1);
                        dropPercent = GameManager.bossInfo.bossInfo[bossIndex].easyCrystalDropPercent;
                        // Crystals drop only while this boss's count for the difficulty is under
                        // its cap; each success adds one crystal and one to the count.
                        if(GameManager.dataSave.listBossSaveData[bossIndex].easyCrystalDropCount < GameManager.bossInfo.bossInfo[bossIndex].easyMax)
                        {
                            // The integer Range gives 0 to 99, so a dropPercent of 30 succeeds on
                            // 30 of the 100 values.
                            bool isDiaRegen = UnityEngine.Random.Range(0, 100) < dropPercent ? true : false;
                            if (isDiaRegen)
                            {
                                GameManager.CreateRewardEffect(1, new Vector3(0, 0, 0), GameDefine.instance.sprCrystal, 1, true);
                                GameManager.dataSave.listBossSaveData[bossIndex].easyCrystalDropCount++;
                                GameManager.dataSave.crystal += new SafeInt(1);
                            }
                        }
                        break;
                    case 2:
                        GameManager.dataSave.listBossSaveData[bossIndex].star = System.Math.Max(GameManager.dataSave.listBossSaveData[bossIndex].star, 2);
                        dropPercent = GameManager.bossInfo.bossInfo[bossIndex].mediumCrystalDropPercent;
                        if (GameManager.dataSave.listBossSaveData[bossIndex].mediumCrystalDropCount < GameManager.bossInfo.bossInfo[bossIndex].mediumMax)
                        {
                            bool isDiaRegen = UnityEngine.Random.Range(0, 100) < dropPercent ? true : false;
                            if (isDiaRegen)
                            {
                                GameManager.CreateRewardEffect(1, new Vector3(0, 0, 0), GameDefine.instance.sprCrystal, 1, true);
                                GameManager.dataSave.listBossSaveData[bossIndex].mediumCrystalDropCount++;
                                GameManager.dataSave.crystal += new SafeInt(1);
                            }
                        }
                        break;
                    case 3:
                        GameManager.dataSave.listBossSaveData[bossIndex].star = System.Math.Max(GameManager.dataSave.listBossSaveData[bossIndex].star, 3);
                        dropPercent = GameManager.bossInfo.bossInfo[bossIndex].hardCrystalDropPercent;
                        if (GameManager.dataSave.listBossSaveData[bossIndex].hardCrystalDropCount < GameManager.bossInfo.bossInfo[bossIndex].hardMax)
                        {
                            bool isDiaRegen = UnityEngine.Random.Range(0, 100) < dropPercent ? true : false;
                            if (isDiaRegen)
                            {
                                GameManager.CreateRewardEffect(1, new Vector3(0, 0, 0), GameDefine.instance.sprCrystal, 1, true);
                                GameManager.dataSave.listBossSaveData[bossIndex].hardCrystalDropCount++;
                                GameManager.dataSave.crystal += new SafeInt(1);
                            }
                        }
                        break;
                }
                DailyQuestControl.IncreaseQuestValue(IDDailyQuest.BOSS_GET_1000_GOLD, totalGold);
            }
            
        }

        //if winning campaign mode...
        if (GameManager.currentGameMode == GameMode.CAMPAIGN)
        {
            //...first check players' star in this level
            if (GameManager.difficultLevelCampaign > GameManager.dataSave.listStage[GameManager.currentLevel].star.GetValue())
            {
                // The star only rises: winning at difficulty 2 keeps a saved star 3.
                GameManager.dataSave.listStage[GameManager.currentLevel].star = new SafeInt(GameManager.difficultLevelCampaign);
            }

            // Only a win on the highest unlocked level unlocks the next one; replaying an earlier
            // level leaves levelMax unchanged.
            if (GameManager.dataSave.levelMax.GetValue() == GameManager.currentLevel)
            {
                GameManager.dataSave.levelMax++;
                AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_pass_level).completedValue = GameManager.dataSave.levelMax.GetValue();
            }
        }

        //Add coin
        GameManager.dataSave.coin = GameManager.dataSave.coin + new SafeInt(totalGold);




        // With an ad ready, a coin flip shows either the bonus button or the double-reward button,
        // whose cap is totalGold; OnDisable hides both.
        if (SUGame.Get<SUAdmob>().isUnityAdsReady)//khi quang cao ready 
        {
            if (UnityEngine.Random.Range(0, 100) < 50)
            {
                bBonus.SetActive(true);
            }
            else
            {
                buttonX2.gameObject.SetActive(true);
                buttonX2.maxCoin = totalGold;
                buttonX2.Init();
            }
        }
        // Saves last, after stars, crystals, levelMax and coins have all changed.
        GameManager.SaveData();

    }

    /// <summary>
    /// Uses scaled-time waits: one second, then time, gold, boss gold and total appear 0.1 s apart,
    /// the coin effect spawns, and only then do the buttons respond.
    /// </summary>
    IEnumerator ResultEffect()
    {
        yield return new WaitForSeconds(1f);//1

        //time
        SetText(tTime, GameplayControl.instance.time);
        yield return new WaitForSeconds(0.1f);//2

        //gold
        SetText(tGold, gold);
        yield return new WaitForSeconds(0.1f);//3

        //boss kill
        SetText(tBossKill, bossGold);
        yield return new WaitForSeconds(0.1f);

        //total gold
        SetText(tTotalGold, totalGold);

        GameManager.CreateRewardEffect(5, transform.position, GameDefine.instance.sprCoin, totalGold, false);
        canGoOut = true;
    }

    /// <summary>
    /// Shows the row's parent and writes the value. The text is then moved by -1 on x and +1 on y
    /// and tweened back over 0.2 s with an overshoot; SetUpdate(true) lets the tween run regardless
    /// of time scale.
    /// </summary>
    void SetText(Text text, int value)
    {
        text.transform.parent.gameObject.SetActive(true);
        text.text = value.ToString();
        Vector3 pos = text.transform.position;
        text.transform.position = text.transform.position - new Vector3(1, -1, 0);
        text.transform.DOMove(pos, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }

    public void GotoMenu()
    {
        if (!canGoOut)
        {
            return;
        }

        // The ad call is skipped when isLevelShowRatePopup is set.
        if (!GameManager.isLevelShowRatePopup)
        {
            SUGame.Get<SUAdmob>().ShowIads();
        }
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        gameObject.SetActive(false);
        GameplayPopupControl.instance.GotoMenu();
    }

    /// <summary>
    /// Leaves like GotoMenu but without the ad call, then opens the ship upgrade popup.
    /// </summary>
    public void Upgrade()
    {
        if (!canGoOut)
        {
            return;
        }
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        gameObject.SetActive(false);
        GameplayPopupControl.instance.GotoMenu();
        PopupManager.instance.ShowPopup(PopupName.POPUP_UPGRADE_SHIP, 1f, 0.2f);
    }

    public void Next()
    {
        if (!canGoOut)
        {
            return;
        }

        SoundManager.instance.PlaySound(AudioClipType.CLICK);

        switch (GameManager.currentGameMode)
        {
            case GameMode.CAMPAIGN:
                WindowManager.OpenWindow(GameWindow.GW_SELECT_LEVEL);
                if (!GameManager.isLevelShowRatePopup)
                {
                    SUGame.Get<SUAdmob>().ShowIads();
                }

                // At or past the last unlocked level, the selection moves to levelMax. A win on
                // level 5 with levelMax now 6 selects 6, which is a boss level only when divisible
                // by 4, so not here.
                if (GameManager.currentLevel >= GameManager.dataSave.levelMax.GetValue() - 1)
                {
                    GameManager.currentLevel = GameManager.dataSave.levelMax.GetValue();
                    GameManager.isBossLevel = GameManager.currentLevel % 4 == 0;
                    GameManager.isAutoShowPopupLevel = true;
                }
                break;
            case GameMode.BOSS:
                // Boss and endless hide both boss health bars and the lose popup, then start a new
                // game in the play window.
                GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                WindowManager.OpenWindow(GameWindow.GW_PLAY);
                GameplayControl.instance.StartNewGame();
                break;
            case GameMode.ENDLESS:
                GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                WindowManager.OpenWindow(GameWindow.GW_PLAY);
                GameplayControl.instance.StartNewGame();
                break;
        }
    }

    public void Replay()
    {
        if (!canGoOut)
        {
            return;
        }
        // Restores the won level, undoing any change that Next made.
        GameManager.currentLevel = GameManager.currentLevelTemp;
        switch (GameManager.currentGameMode)
        {
            case GameMode.CAMPAIGN:
                // A campaign replay reopens the level popup only for an unlocked level; otherwise
                // nothing happens.
                if(GameManager.currentLevel <= GameManager.dataSave.levelMax.GetValue())
                {
                    PopupManager.instance.HidePopup(PopupName.POPUP_WIN);
                    if (!GameManager.isLevelShowRatePopup)
                    {
                        SUGame.Get<SUAdmob>().ShowIads();
                    }

                    PopupManager.instance.ShowPopup(PopupName.POPUP_LEVEL, 0.7f, 0.2f);
                }
                break;
            case GameMode.BOSS:
                GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                WindowManager.OpenWindow(GameWindow.GW_PLAY);
                GameplayControl.instance.StartNewGame();
                break;
            case GameMode.ENDLESS:
                GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                WindowManager.OpenWindow(GameWindow.GW_PLAY);
                GameplayControl.instance.StartNewGame();
                break;
        }
    }
}
