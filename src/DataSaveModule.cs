/*
 * Plain serializable data holders for a game's saved state: DataSaveModule gathers progress,
 * currencies, settings, daily, achievement and boss records, and nests lists of Stage,
 * ShipSaveInfo, ItemSaveInfo and CardSaveInfo entries. The classes have no methods; whatever
 * serializes them works on their public fields directly, so renaming or retyping a field changes
 * the stored layout and can stop older saves from loading.
 */
using System.Collections.Generic;

[System.Serializable]
public class WindowInfo
{
    public string name;
    public GameWindow gameWindow;
    public UnityEngine.GameObject windowObject;
}

public class DataProtectionExtensions
{
}

[System.Serializable]
public class DataSaveModule
{
    public SafeInt levelMax;
    public SafeInt currentLevel;

    public SafeInt coin;
    public SafeInt crystal;

    public List<Stage> listStage;

    // Ship
    public List<ShipSaveInfo> listShipSaveInfo;

    // Item
    public List<ItemSaveInfo> listItemSaveInfo;

    //Card
    public List<CardSaveInfo> listCardSaveInfo;

    public float soundVolume;

    public float musicVolume;

    //start date
    public long startDate;

    //spin wheel
    public long dailySpinFreeTime;

    /// <summary>
    /// Written with the fully qualified name, but this is the same List type imported at the top.
    /// </summary>
    public System.Collections.Generic.List<int> listDailyGift;
    public int dailyCount;

    public bool isRated;

    public LanguageType language;

    //daily quest
    public List<DailyQuestSaveModule> listDailyQuest;
    public ClaimStatus[] dailyQuestReward;
    public long lastDatePlayTicks;

    //achievement
    public List<AchievementSaveInfo> listAchievement;
    /// <summary>
    /// Declares two SafeInt counters on one line; each is still a separate serialized field.
    /// </summary>
    public SafeInt chestNormalCount, chestEpicCount;
    public SafeInt endlessHighestWave;
    public SafeInt endlessTime;
    public SafeInt endlessRewardLevel;
    
    public List<BossModeSaveData> listBossSaveData;
    public SafeInt spinCount;

    // SPIN WHEEL
    public SafeInt haveFreeSpin;

    public bool canOpenNormalChest;
    public bool canOpenEpicChest;

    public int rateStar;

    public int openGameCount;
    public bool isRemoveAds;
    public bool isDoubleGoldForever;
}

[System.Serializable]
public class Stage
{
    public int level;

    public SafeInt star;
}

[System.Serializable]
public class ShipSaveInfo
{
    public SafeInt id;

    public SafeInt skin;

    /// <summary>
    /// Unlock state is held as a SafeInt like the other ship fields, not as a bool.
    /// </summary>
    public SafeInt isUnlocked;

    public SafeInt levelLimit;

    public SafeInt power;

    public SafeInt itemCount;
}

[System.Serializable]
public class ItemSaveInfo
{
    public ItemType type;

    public SafeInt number;
}

[System.Serializable]
public class CardSaveInfo
{
    public CardType cardType;

    public SafeInt level;
}
