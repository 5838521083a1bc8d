/*
 * Holds the game's shared state in static fields and owns the player's save. LoadData reads an
 * encrypted save string and its MD5 hash from PlayerPrefs and decrypts the save only when the hash
 * matches. Otherwise it builds a full default save. It then runs InitDataSaveProperty to fill
 * missing fields, and on a new calendar day it advances the daily counters and rerolls the quests.
 * SaveData reverses the load: JSON, AES encryption, then hash. The static helpers read dataSave
 * and GameDefine.instance, so LoadData must run, with GameDefine.instance set, before any of them.
 * The MonoBehaviour callbacks only flush PlayerPrefs when the app loses focus, pauses or quits.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using Assets.USecurity;

public class GameManager : MonoBehaviour
{
    public static bool isAutoShowPopupLevel;

    public static Dictionary<int, Dictionary<int, List<EnemyObject>>> EnemyDataDict; //First Int is Level, second int is Wave

    public static Dictionary<int, Dictionary<int, List<StoneObject>>> StoneDataDict;

    public static List<AchievementModule> AchievementDataList;

    public static BossInfoSaveModule bossInfo;

    public static LevelDefine levelDefine;

    public static GameMode currentGameMode;

    public static int currentLevel = 1;

    public static int currentLevelTemp = 1;

    public static DataSaveModule dataSave;

    public static bool isUnlockAll;

    public static bool isBossLevel;

    public static int startShipId;

    public static int startShipSkin;

    public static bool isUsingPower;

    public static bool isUsingSuperPower;

    public static bool isUsingMissile;

    public static bool isUsingShield;

    public static bool isUsingHeart;

    public static LanguageType currentLanguage;

    public static bool rated;

    public static bool isLevelShowRatePopup;

    /// <summary>
    /// Reports only whether the device has a carrier or local network route, as Unity's
    /// reachability does; it does not test that any server actually answers.
    /// </summary>
    public static bool isNetworkConnected
    {
        get
        {
            return 
                Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    /// <summary>
    /// Loads the BossConfig text asset from a Resources folder and parses it into bossInfo. If the
    /// asset is absent, the `as` cast gives null and reading txt.text throws.
    /// </summary>
    public static void LoadBossInfo()
    {
        TextAsset txt = Resources.Load("BossConfig") as TextAsset;

        bossInfo = JsonUtility.FromJson<BossInfoSaveModule>(txt.text);
    }
        
    
    public static void LoadData()  // Load ngay đầu game, chạy trước hết
    {
        // An empty string from either key means no save has been written yet, so the first-start
        // branch below builds one.
        string sData = PlayerPrefs.GetString("fuckingHack", string.Empty);
        string md5Save = PlayerPrefs.GetString("md5", string.Empty);
        if (sData != string.Empty) // Vậy thì check thử hashmd5 xem đúng hay chưa
        {
            // The key mixed into the hash is the password encrypted with itself. SaveData derives
            // it the same way, and the two must stay identical, or every existing save fails the
            // check and is replaced by a fresh one.
            string md5key = AES.Encrypt(GameDefine.instance.password, GameDefine.instance.password); //Tạo key md5 để so sánh giá trị md5 lưu trong playerpref
            string md5Check = Md5.ComputeHash(sData + md5key);

            // On a mismatch nothing is decrypted and a new save is made below, as on a first start.
            if (md5Check.Equals(md5Save))
            {
                // Decrypts with the same password SaveData encrypts with, then parses the JSON
                // into dataSave.
                string data = AES.Decrypt(sData, GameDefine.instance.password);
                dataSave = JsonUtility.FromJson<DataSaveModule>(data);
            }
            else
            {
                // Clearing sData sends control into the fresh-save branch, so a save whose hash
                // does not match is overwritten by defaults.
                sData = string.Empty;
            }

        }
        // Taken on a first start and after a hash mismatch. It builds every field, and the
        // SaveData call at the end writes a matching hash, so the next start loads this save.
        if (sData == string.Empty) //Nghĩa là chưa có mới lần đầu chơi game
        {
            dataSave = new DataSaveModule();

            dataSave.coin = new SafeInt(0);
            dataSave.crystal = new SafeInt(0);
            dataSave.levelMax = new SafeInt(1);
            dataSave.currentLevel = new SafeInt(1);

            dataSave.listStage = new List<Stage>();
            // Creates 200 stages whose level numbers run 1 to 200, so listStage[i] holds level i +
            // 1. GetTotalStar relies on this offset.
            for (int i = 0; i < 200; i++)
            {
                var item = new Stage();
                dataSave.listStage.Add(item);
                item.level = i + 1;
                item.star = new SafeInt(0);
            }

            dataSave.listShipSaveInfo = new List<ShipSaveInfo>();

            // Creates 9 ships × 4 skins = 36 entries, with ship i, skin j at index i * 4 + j. Only
            // ships 0–2 with skins 0–1 start unlocked, which is six entries. Every entry starts
            // with power 10 and levelLimit 9.
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    var item = new ShipSaveInfo();
                    dataSave.listShipSaveInfo.Add(item);
                    item.id = new SafeInt(i);
                    if (i < 3 && j < 2) 
                    {
                        item.isUnlocked = new SafeInt(1);
                    }
                    else 
                    {
                        item.isUnlocked = new SafeInt(0);
                    }

                    item.itemCount = new SafeInt(0);
                    item.levelLimit = new SafeInt(9);
                    item.power = new SafeInt(10);
                    item.skin = new SafeInt(j);
                }
            }

            dataSave.soundVolume = 1f;
            dataSave.musicVolume = 1f;

            dataSave.dailySpinFreeTime = 0;
            dataSave.isRated = false;
            dataSave.listCardSaveInfo = new List<CardSaveInfo>();
            // Creates one card per CardType value, 0 to 5, each at level 0.
            for (int i = 0; i < 6; i++)
            {
                var item = new CardSaveInfo();
                dataSave.listCardSaveInfo.Add(item);
                item.cardType = (CardType)i;
                item.level = new SafeInt(0);
            }

            //Dailygift data
            dataSave.startDate = DateTime.Now.Ticks;
            dataSave.listDailyGift = new List<int>();
            // Creates 28 daily-gift slots, all 0. The day rollover in LoadData zeroes them again
            // when dailyCount wraps back to 1.
            for (int i = 0; i < 28; i++)
            {
                dataSave.listDailyGift.Add(0);
            }

            dataSave.listItemSaveInfo = new List<ItemSaveInfo>();
            // One entry per ItemType in enum order. UpdateSaveItem indexes this list by
            // (int)ItemType, so reordering the enum changes which item a reward lands in.
            var datas = Enum.GetValues(typeof(ItemType));
            for (int i = 0; i < datas.Length; i++)
            {
                var item = new ItemSaveInfo();
                item.type = (ItemType)datas.GetValue(i);
                item.number = new SafeInt(0);
                dataSave.listItemSaveInfo.Add(item);
            }

            // The three quest-reward slots must exist before InitNewDailyQuest runs, because that
            // method writes into them.
            dataSave.dailyQuestReward = new ClaimStatus[3];

            for (int i = 0; i < 3; i++)
            {
                dataSave.dailyQuestReward[i] = ClaimStatus.CANT;
            }

            DateTime day = DateTime.Now;
            // Stores today's midnight rather than the current time, so the later day check counts
            // whole days from the start of the day played.
            DateTime date = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
            dataSave.lastDatePlayTicks = date.Ticks;

            InitNewDailyQuest();

            dataSave.listAchievement = new List<AchievementSaveInfo>();

            // Creates 30 achievement progress entries. CheckAchievementReward finds tier data for
            // entry id at id * 6 + levelRewarded.
            for(int i = 0; i < 30; i++)
            {
                var item = new AchievementSaveInfo();

                item.levelRewarded = 0;
                item.completedValue = 0;

                dataSave.listAchievement.Add(item);
            }

            dataSave.chestNormalCount = new SafeInt(0);
            dataSave.chestEpicCount = new SafeInt(0);
            dataSave.endlessHighestWave = new SafeInt(0);
            dataSave.endlessTime = new SafeInt(0);
            dataSave.endlessRewardLevel = new SafeInt(0);

            dataSave.listBossSaveData = new List<BossModeSaveData>();

            // Creates 50 boss-mode entries with 0 stars.
            for(int i = 0; i < 50; i++)
            {
                BossModeSaveData bossSaveData = new BossModeSaveData();

                bossSaveData.star = 0;

                dataSave.listBossSaveData.Add(bossSaveData);
            }

            dataSave.dailyCount = 1;

            dataSave.spinCount = new SafeInt(1);
            dataSave.haveFreeSpin = new SafeInt(1);

            // Saves at once so the new save and its hash are stored together.
            SaveData();
        }
        // Also runs for loaded saves, filling fields that a stored save left null or zero. For a
        // save built just above, it changes nothing.
        InitDataSaveProperty();
        // Copies the stored language into currentLanguage, which SaveData writes back into
        // dataSave on every save.
        currentLanguage = dataSave.language;

        //Check Daily Quest
        DateTime currentDate = DateTime.Now;
        DateTime lastDate = new DateTime(dataSave.lastDatePlayTicks);
        // The span runs from the stored midnight, so only whole days count. Example: stored Monday
        // 00:00 and now Tuesday 08:00 gives Days = 1. Later on the same day it gives 0. A clock
        // set backwards gives a negative span, and then nothing happens.
        TimeSpan span = currentDate - lastDate;
        if (span.Days >= 1)
        {
            DateTime date = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0);
            dataSave.lastDatePlayTicks = date.Ticks;

            // Advances dailyCount by the days passed while the result stays below 29; otherwise
            // the cycle restarts at 1 with all gifts cleared. Example: a count of 27 after 1 day
            // is checked as 27 < 28 and becomes 28. A count of 28 after 1 day fails 28 < 28 and
            // resets. A count of 5 after 30 days fails 5 < -1 and resets.
            if (dataSave.dailyCount < 29 - span.Days)
            {
                dataSave.dailyCount += span.Days;
            }
            else
            {
                dataSave.dailyCount = 1;
                for (int i = 0; i < dataSave.listDailyGift.Count; i++)
                {
                    dataSave.listDailyGift[i] = 0;
                }
            }

            // Rerolls the quests for the new day, then saves. The stored midnight is now today, so
            // a restart later the same day does not apply the rollover again.
            InitNewDailyQuest();
            SaveData();
        }
    }

    /// <summary>
    /// Fills each null or zero field of dataSave with the same defaults that LoadData's first-start
    /// branch uses, so the two blocks must be kept in step. Counts and index layouts matter as
    /// well: 200 stages, 36 ship entries, 30 achievements and 50 boss entries.
    /// </summary>
    public static void InitDataSaveProperty()
    {
        if (dataSave.coin == null) dataSave.coin = new SafeInt(0);
        if (dataSave.crystal == null) dataSave.crystal = new SafeInt(0);
        if (dataSave.levelMax == null) dataSave.levelMax = new SafeInt(1);
        if (dataSave.currentLevel == null) dataSave.currentLevel = new SafeInt(1);

        if (dataSave.listStage == null)
        {
            dataSave.listStage = new List<Stage>();
            for (int i = 0; i < 200; i++)
            {
                var item = new Stage();
                dataSave.listStage.Add(item);
                item.level = i + 1;
                item.star = new SafeInt(0);
            }
        }

        if (dataSave.listShipSaveInfo == null)
        {
            dataSave.listShipSaveInfo = new List<ShipSaveInfo>();

            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    var item = new ShipSaveInfo();
                    dataSave.listShipSaveInfo.Add(item);
                    item.id = new SafeInt(i);
                    if (i < 3 && j < 2) 
                    {
                        item.isUnlocked = new SafeInt(1);
                    }
                    else 
                    {
                        item.isUnlocked = new SafeInt(0);
                    }
                    item.itemCount = new SafeInt(0);
                    item.levelLimit = new SafeInt(9);
                    item.power = new SafeInt(10);
                    item.skin = new SafeInt(j);
                }
            }
        }

        if (dataSave.listCardSaveInfo == null)
        {
            dataSave.listCardSaveInfo = new List<CardSaveInfo>();
            for (int i = 0; i < 6; i++)
            {
                var item = new CardSaveInfo();
                dataSave.listCardSaveInfo.Add(item);
                item.cardType = (CardType)i;
                item.level = new SafeInt(0);
            }
        }

        // A startDate of 0 is treated as never set and replaced with the current time.
        if (dataSave.startDate == 0)
        {
            dataSave.startDate = DateTime.Now.Ticks;
        }

        if (dataSave.listDailyGift == null)
        {
            dataSave.listDailyGift = new List<int>();
            for (int i = 0; i < 28; i++)
            {
                dataSave.listDailyGift.Add(0);
            }
        }

        if (dataSave.listItemSaveInfo == null)
        {
            dataSave.listItemSaveInfo = new List<ItemSaveInfo>();
            var datas = Enum.GetValues(typeof(ItemType));
            for (int i = 0; i < datas.Length; i++)
            {
                var item = new ItemSaveInfo();
                item.type = (ItemType)datas.GetValue(i);
                item.number = new SafeInt(0);
                dataSave.listItemSaveInfo.Add(item);
            }
        }

        if(dataSave.dailyQuestReward == null)
        {
            dataSave.dailyQuestReward = new ClaimStatus[3];

            for (int i = 0; i < 3; i++)
            {
                dataSave.dailyQuestReward[i] = ClaimStatus.CANT;
            }
        }

        // A lastDatePlayTicks of 0 is treated as never set. The quest reroll here relies on
        // dailyQuestReward, which the null check above has already ensured.
        if (dataSave.lastDatePlayTicks == 0)
        {
            DateTime day = DateTime.Now;
            DateTime date = new DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
            dataSave.lastDatePlayTicks = date.Ticks;

            InitNewDailyQuest();
        }

        if(dataSave.listAchievement == null)
        {
            dataSave.listAchievement = new List<AchievementSaveInfo>();

            for (int i = 0; i < 30; i++)
            {
                var item = new AchievementSaveInfo();

                item.levelRewarded = 0;
                item.completedValue = 0;

                dataSave.listAchievement.Add(item);
            }
        }

        if (dataSave.chestNormalCount == null)
        {
            dataSave.chestNormalCount = new SafeInt(0);
        }

        if (dataSave.chestEpicCount == null)
        {
            dataSave.chestEpicCount = new SafeInt(0);
        }

        if(dataSave.endlessHighestWave == null)
        {
            dataSave.endlessHighestWave = new SafeInt(0);
        }

        if (dataSave.endlessTime == null)
        {
            dataSave.endlessTime = new SafeInt(0);
        }

        if (dataSave.endlessRewardLevel == null)
        {
            dataSave.endlessRewardLevel = new SafeInt(0);
        }

        if(dataSave.listBossSaveData == null)
        {
            dataSave.listBossSaveData = new List<BossModeSaveData>();

            for(int i = 0; i < 50; i++)
            {
                BossModeSaveData bossSaveData = new BossModeSaveData();

                bossSaveData.star = 0;

                dataSave.listBossSaveData.Add(bossSaveData);
            }
        }

        // The daily count starts at 1, so a stored 0 is treated as missing.
        if(dataSave.dailyCount == 0)
        {
            dataSave.dailyCount = 1;
        }

        // haveFreeSpin is reset only when spinCount is null, so a save that has spinCount keeps
        // whatever haveFreeSpin it holds.
        if(dataSave.spinCount == null)
        {
            dataSave.spinCount = new SafeInt(1);
            dataSave.haveFreeSpin = new SafeInt(1);
        }
    }

    /// <summary>
    /// Resets all three reward claims to CANT and picks five quests, one from each index band of
    /// GameDefine's quest list. Random.Range with ints excludes its upper bound, so the bands are
    /// 0–3, 4–7, 8–10, 11–13 and 14–16, and the list needs at least 17 entries. dailyQuestReward
    /// must already be allocated.
    /// </summary>
    public static void InitNewDailyQuest()
    {
        for (int i = 0; i < 3; i++)
        {
            dataSave.dailyQuestReward[i] = ClaimStatus.CANT;
        }

        dataSave.listDailyQuest = new List<DailyQuestSaveModule>();

        dataSave.listDailyQuest.Add(GameDefine.instance.listAllDailyQuestModule[UnityEngine.Random.Range(0, 4)]);

        dataSave.listDailyQuest.Add(GameDefine.instance.listAllDailyQuestModule[UnityEngine.Random.Range(4, 8)]);

        dataSave.listDailyQuest.Add(GameDefine.instance.listAllDailyQuestModule[UnityEngine.Random.Range(8, 11)]);

        dataSave.listDailyQuest.Add(GameDefine.instance.listAllDailyQuestModule[UnityEngine.Random.Range(11, 14)]);

        dataSave.listDailyQuest.Add(GameDefine.instance.listAllDailyQuestModule[UnityEngine.Random.Range(14, 17)]);
    }

    /// <summary>
    /// Does nothing while dataSave is null. Otherwise it stores the language, serializes to JSON,
    /// encrypts, and hashes the cipher text plus the same derived key LoadData checks against. The
    /// hash and the data are written to separate keys.
    /// </summary>
    public static void SaveData()
    {
        if (dataSave != null)
        {
            dataSave.language = currentLanguage;
            string data = JsonUtility.ToJson(dataSave);
            string encData = AES.Encrypt(data, GameDefine.instance.password);
            string md5key = AES.Encrypt(GameDefine.instance.password, GameDefine.instance.password);
            string md5 = Md5.ComputeHash(encData + md5key);
            PlayerPrefs.SetString("md5", md5);
            PlayerPrefs.SetString("fuckingHack", encData);

            // When GameDefine exists, flushing is left to its SavePref; otherwise PlayerPrefs.Save
            // writes the values to disk.
            if (GameDefine.instance != null)
            {
                GameDefine.instance.SavePref();
            }
            else
            {
                PlayerPrefs.Save();
                
            }
        }
    }

    bool isPaused;
    /// <summary>
    /// Losing focus or pausing flushes PlayerPrefs, so values already set by SaveData reach disk
    /// even if the OS ends a backgrounded app without a quit callback.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        isPaused = !hasFocus;
        if (isPaused)
            PlayerPrefs.Save();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
        if (isPaused)
            PlayerPrefs.Save();
    }


    void OnApplicationQuit()
    {
        PlayerPrefs.Save();
        Debug.Log("User quit game");
    }

    /// <summary>
    /// Trả về dữ liệu tương ứng với màu.
    /// </summary>
    public static ShipSaveInfo GetShipSaveInfo(int id, int skin)
    {
        // Linear search for the first entry matching both id and skin. It returns null when there
        // is none; for example, id 9 finds nothing because default saves hold ships 0–8.
        for (int i = 0; i < GameManager.dataSave.listShipSaveInfo.Count; i++)
        {
            if (GameManager.dataSave.listShipSaveInfo[i].id.GetValue() == id && GameManager.dataSave.listShipSaveInfo[i].skin.GetValue() == skin)
            {
                return GameManager.dataSave.listShipSaveInfo[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Sums stars for listStage indexes startLevel through endLevel - 1, with the end excluded.
    /// Because index i holds level i + 1, GetTotalStar(0, 10) sums levels 1–10. An index past the
    /// 200 entries throws.
    /// </summary>
    public static int GetTotalStar(int startLevel, int endLevel)
    {
        int result = 0;
        for (int i = startLevel; i < endLevel; i++)
        {
            result += GameManager.dataSave.listStage[i].star.GetValue();
        }
        return result;
    }

    /// <summary>
    /// Difficulty 1 needs no stars. Difficulty 2 needs 10 stars up to level 5, then steps by 10
    /// every six levels through integer division: level 6 gives (1 / 6 + 2) * 10 = 20, and level 11
    /// gives (6 / 6 + 2) * 10 = 30. Difficulty 3 needs 20 stars up to level 3, then steps every
    /// four levels: level 4 gives 30, and level 7 gives (4 / 4 + 3) * 10 = 40. Any other difficulty
    /// gives 0.
    /// </summary>
    public static int GetRequireStar(int level ,int difficult)
    {
        if (difficult == 1)
        {
            return 0;
        }
        else if (difficult == 2)
        {
            if(level <= 5)
            {
                return 10;
            }
            else
            {
                return ((level - 5) / 6 + 2) * 10;
            }
        }
        else if (difficult == 3)
        {
            if(level <= 3)
            {
                return 20;
            }
            else
            {
                return ((level - 3) / 4 + 3) * 10;
            }
        }

        return 0;
    }

    public static string GetDifficultName()
    {
        // Maps campaign difficulty 1–3 to localized labels; any other value yields an empty
        // string.
        switch (GameManager.difficultLevelCampaign)
        {
            case 1:
                return LanguageManager.GetText(LanguageKey.btn_easy);
            case 2:
                return LanguageManager.GetText(LanguageKey.btn_medium);
            case 3:
                return LanguageManager.GetText(LanguageKey.btn_hard);
        }

        return string.Empty;
    }

    public bool IsClickOnUI
    {
        get
        {
            // Looks only at the first touch. With no touches, for example mouse input in the
            // editor, the result is false. EventSystem.current must exist whenever a touch is
            // present.
            if (Input.touchCount > 0)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static int GetTotalStarCount()
    {
        int added = 0;
        // Sums stars over every stage, which equals GetTotalStar(0, listStage.Count).
        for (int i = 0; i < GameManager.dataSave.listStage.Count; i++)
        {
            added += GameManager.dataSave.listStage[i].star.GetValue();
        }
        return added;
    }

    public static bool canClickBackButton = true;

    public static GameState gameState = GameState.SELECT_LEVEL;

    public static int difficultLevelCampaign = 1;

    public static int maxcontinuePlayLevel = 2;

    /// <summary>
    /// Item types index listItemsSpr by their ItemType value. Ship types take skin 0's sprite from
    /// listShipInfo, and Ship9 needs a tenth entry there. Any unlisted type falls back to the coin
    /// sprite.
    /// </summary>
    public static Sprite PackItemTypeToSprite(PackItemType type)
    {
        switch (type)
        {
            case PackItemType.ChestEpic:
                return GameDefine.instance.sprChestEpic;
            case PackItemType.ChestNormal:
                return GameDefine.instance.sprChestNormal;
            case PackItemType.Coin:
                return GameDefine.instance.sprCoin;
            case PackItemType.Crystal:
                return GameDefine.instance.sprCrystal;
            case PackItemType.ItemHeart:
                return GameDefine.instance.listItemsSpr[(int)ItemType.IT_HEART];
            case PackItemType.ItemMissile:
                return GameDefine.instance.listItemsSpr[(int)ItemType.IT_MISSILE];
            case PackItemType.ItemPower:
                return GameDefine.instance.listItemsSpr[(int)ItemType.IT_POWER];
            case PackItemType.ItemShield:
                return GameDefine.instance.listItemsSpr[(int)ItemType.IT_SHIELD];
            case PackItemType.ItemSuperPower:
                return GameDefine.instance.listItemsSpr[(int)ItemType.IT_SUPER_POWER];
            case PackItemType.Ship0:
                return GameDefine.instance.listShipInfo[0].listSkinSprites[0];
            case PackItemType.Ship1:
                return GameDefine.instance.listShipInfo[1].listSkinSprites[0];
            case PackItemType.Ship2:
                return GameDefine.instance.listShipInfo[2].listSkinSprites[0];
            case PackItemType.Ship3:
                return GameDefine.instance.listShipInfo[3].listSkinSprites[0];
            case PackItemType.Ship4:
                return GameDefine.instance.listShipInfo[4].listSkinSprites[0];
            case PackItemType.Ship5:
                return GameDefine.instance.listShipInfo[5].listSkinSprites[0];
            case PackItemType.Ship6:
                return GameDefine.instance.listShipInfo[6].listSkinSprites[0];
            case PackItemType.Ship7:
                return GameDefine.instance.listShipInfo[7].listSkinSprites[0];
            case PackItemType.Ship8:
                return GameDefine.instance.listShipInfo[8].listSkinSprites[0];
            case PackItemType.Ship9:
                return GameDefine.instance.listShipInfo[9].listSkinSprites[0];
            default:
                return GameDefine.instance.sprCoin;
        }
    }

    public static void UpdateSaveItem(PackItemType type, int addValue)
    {
        // Adds addValue to the counter that matches the type, so a negative value deducts. Item
        // cases index listItemSaveInfo by ItemType value, as in LoadData. Ship cases 0–8 use the
        // result of GetShipSaveInfo directly and need that ship's skin-0 entry to exist. Types not
        // listed here change nothing.
        switch (type)
        {
            case PackItemType.ChestEpic:
                GameManager.dataSave.chestEpicCount += new SafeInt(addValue);
                break;
            case PackItemType.ChestNormal:
                GameManager.dataSave.chestNormalCount += new SafeInt(addValue);
                break;
            case PackItemType.Coin:
                GameManager.dataSave.coin += new SafeInt(addValue);
                break;
            case PackItemType.Crystal:
                GameManager.dataSave.crystal += new SafeInt(addValue);
                break;
            case PackItemType.ItemHeart:
                GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_HEART].number += new SafeInt(addValue);
                break;
            case PackItemType.ItemMissile:
                GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number += new SafeInt(addValue);
                break;
            case PackItemType.ItemPower:
                GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_POWER].number += new SafeInt(addValue);
                break;
            case PackItemType.ItemShield:
                GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_SHIELD].number += new SafeInt(addValue);
                break;
            case PackItemType.ItemSuperPower:
                GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_SUPER_POWER].number += new SafeInt(addValue);
                break;
            case PackItemType.Ship0:
                GameManager.GetShipSaveInfo(0, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship1:
                GameManager.GetShipSaveInfo(1, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship2:
                GameManager.GetShipSaveInfo(2, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship3:
                GameManager.GetShipSaveInfo(3, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship4:
                GameManager.GetShipSaveInfo(4, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship5:
                GameManager.GetShipSaveInfo(5, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship6:
                GameManager.GetShipSaveInfo(6, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship7:
                GameManager.GetShipSaveInfo(7, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship8:
                GameManager.GetShipSaveInfo(8, 0).itemCount += new SafeInt(addValue);
                break;
            case PackItemType.Ship9:
                // Saves hold ships 0-8 only; with no ship 9 entry the reward is ignored.
                if (GameManager.GetShipSaveInfo(9, 0) != null)
                {
                    GameManager.GetShipSaveInfo(9, 0).itemCount += new SafeInt(addValue);
                }
                break;
        }
    }

    public static void SetNativeSize(UnityEngine.UI.Image img, float widthSize = -1.0f, float heightSize = -1.0f)
    {
        // -1 means a size was not given. The image is first reset to its sprite's native size, so
        // aspect is the sprite's own ratio. Example: with a 200×100 sprite (aspect 2), widthSize
        // 50 gives 50×25. When both sizes are given, they are applied exactly. When neither is
        // given, the native size stays.
        img.SetNativeSize();

        float aspect = img.rectTransform.rect.width / img.rectTransform.rect.height;
        if (widthSize > -1f && heightSize == -1f)
        {
            img.rectTransform.sizeDelta = new Vector2(widthSize, widthSize / aspect);

        }
        else if (widthSize == -1f && heightSize > -1f)
        {
            img.rectTransform.sizeDelta = new Vector2(heightSize * aspect, heightSize);
        }
        else if (widthSize > -1 && heightSize > -1)
        {
            img.rectTransform.sizeDelta = new Vector2(widthSize, heightSize);
        }
    }

    public static Sprite ConvertSpriteToGrayscale(Sprite spr)
    {
        // Reads the whole texture rather than only the sprite's rectangle, so an atlas sprite
        // turns the entire atlas gray. GetPixels32 needs a readable texture and returns rows
        // bottom-up, which the index x + y * width follows.
        var pixels = spr.texture.GetPixels32();
        Texture2D newTex = new Texture2D(spr.texture.width, spr.texture.height);

        for (int x = 0; x < spr.texture.width; x++)
        {
            for (int y = 0; y < spr.texture.height; y++)
            {
                Color32 pix = pixels[x + y * spr.texture.width];
                // Unpacking gives high = r, mid = g, low = b; the 65536 term adds a multiple of
                // 2^32 that wraps out of unchecked int arithmetic. For r=10, g=20, b=30: packed
                // wraps to 660510, so low 30, mid 20, high 10.
                int packed = ((65536 + pix.r) * 256 + pix.g) * 256 + pix.b;
                int low = packed % 256;
                packed = Mathf.FloorToInt(packed / 256);
                int mid = packed % 256;
                packed = Mathf.FloorToInt(packed / 256);
                int high = packed % 256;

                // Weights the channels with the Rec. 709 luma coefficients. Example: r=10, g=20,
                // b=30 gives about 0.0744.
                float f = (0.2126f * high / 255f) + (0.7152f * (mid / 255f)) + (0.0722f * (low / 255f));

                // Alpha is forced to 1, so pixels that were transparent come out opaque.
                Color p = new Color(f, f, f, 1);

                newTex.SetPixel(x, y, p);
            }
        }
        // Uploads the set pixels; without it the sprite shows the blank default texture.
        newTex.Apply();

        // The new sprite covers the full texture with a centred pivot and Sprite.Create's default
        // pixels per unit.
        Sprite graySprite = Sprite.Create(newTex, new Rect(0f, 0f, newTex.width, newTex.height), pivot: new Vector2(0.5f, 0.5f));

        return graySprite;
    }

    public static void CreateRewardEffect(int effectCount, Vector3 position, Sprite spr, int value = 500, bool showPopup = true)
    {
        // At most five effect objects are spawned whatever effectCount is; value is only what the popup
        // lists.
        int spawnCount = effectCount <= 5 ? effectCount : 5;

        // A null result from the pool is skipped, so fewer effects may appear than requested.
        for (int i = 0; i < spawnCount; i++)
        {
            RewardEffect rewards = PoolManager.Spawn<RewardEffect>("RewardEffect", position, Quaternion.Euler(0, 0, 0), null);
            if (rewards != null)
            {
                rewards.SetReward(position, spr);
            }
        }

        if (!showPopup) return;

        var popup = PopupManager.instance.GetPopupObject(PopupName.POPUP_REWARDED);

        // If the reward popup is already open, the item is appended to it. Otherwise the popup is
        // shown and itemCount is reset to 0 before adding, so items from an earlier showing are
        // not counted.
        if (popup.activeInHierarchy)
        {
            PopupRewardControl.instance.AddItem(spr, value);
        }
        else
        {
            PopupManager.instance.ShowPopup(PopupName.POPUP_REWARDED, 0.7f, 1f);

            PopupRewardControl.instance.itemCount = 0;

            PopupRewardControl.instance.AddItem(spr, value);
        }
    }

    /// <summary>
    /// Each achievement has six tiers stored consecutively, the next one at id * 6 + levelRewarded.
    /// For id 2 with one tier claimed, that is entry 13. Past the last entry, or once all six are
    /// claimed, the result is false.
    /// </summary>
    public static bool CheckAchievementReward(int id)
    {
        if (id < GameManager.dataSave.listAchievement.Count)
        {
            var item = GameManager.dataSave.listAchievement[id];

            if (item.levelRewarded < 6 && id * 6 + item.levelRewarded < GameManager.AchievementDataList.Count)
            {
                // Reports a claimable tier when progress reaches that tier's condition. Example:
                // condition 100 and completedValue 100 returns true.
                if(item.completedValue >= GameManager.AchievementDataList[id * 6 + item.levelRewarded].condition)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public static LevelDefine.LevelDefineItem GetLeveDefineItem(int level, int wave)
    {
        // Returns the first entry matching both level and wave. With no match, it falls back to
        // the first entry instead of null, which throws only when the list is empty.
        foreach (var item in levelDefine.listLevelDefine)
        {
            if(item.level == level && item.wave == wave)
            {
                return item;
            }
        }

        return levelDefine.listLevelDefine[0];
    }

    public static DateTime CheckTime;

    /// <summary>
    /// CheckTime is one shared stamp, so starting a second timing before ending the first
    /// overwrites it.
    /// </summary>
    public static void StartCheckTime()
    {
        CheckTime = DateTime.Now;
    }

    public static void EndCheckTime(string msg)
    {
        // Logs the milliseconds elapsed since the last StartCheckTime.
        Debug.Log(msg + ": " + (DateTime.Now - CheckTime).TotalMilliseconds + "ms");
    }

    public static long ElapsedTime()
    {
        // Returns 0 on every platform except Android. There it calls
        // android.os.SystemClock.elapsedRealtime, the milliseconds since boot including sleep,
        // which does not follow changes to the wall clock.
        if (Application.platform != RuntimePlatform.Android)
        {
            return 0;
        }

        AndroidJavaClass systemClock = new AndroidJavaClass("android.os.SystemClock");
        return systemClock.CallStatic<long>("elapsedRealtime");
    }

    public static void ShowNotify(string text, string title = "Caution")
    {
        // Shows the notify popup with no delay and passes it raw text; the overload below passes a
        // language key for PopupNotifyControl to resolve.
        PopupManager.instance.ShowPopup(PopupName.POPUP_NOTIFY, 0.7f, 0f).GetComponent<PopupNotifyControl>().SetText(text, title);
    }

    public static void ShowNotify(LanguageKey infoKey, string title = "Caution")
    {
        PopupManager.instance.ShowPopup(PopupName.POPUP_NOTIFY, 0.7f, 0f).GetComponent<PopupNotifyControl>().SetText(infoKey, title);
    }

    /// <summary>
    /// Returns the highest wave listed for the level, or 0 when the level has no entries. Example:
    /// waves 1, 2 and 3 give 3. The search stops early once it reaches wave 10.
    /// </summary>
    public static int GetMaxWaveInLevel(int level)
    {
        int max = 0;
        foreach (var item in GameManager.levelDefine.listLevelDefine)
        {
            if(item.level == level)
            {
                if(item.wave > max)
                {
                    max = item.wave;

                    if(item.wave == 10 || item.level > level)
                    {
                        return max;
                    }
                }
            }
        }

        return max;
    }
}
