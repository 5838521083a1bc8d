/*
 * Drives the ship-upgrade popup, where the player picks a ship, sees its animation and stats, and
 * spends coins or crystals to unlock it or raise its power and level limit. Selecting a ship goes
 * through the currentShipId setter, which loads the saved state into the power and levelLimit
 * properties and then restyles the unlock and upgrade buttons. Those property setters keep the
 * fill bars and price labels in step with the values. Each upgrade handler checks the same price
 * and level table as its button-status method, deducts the currency, writes the new value to the
 * ship's save info and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PopupUpgradeShip : MonoBehaviour
{
    public Text tLimit;
    public Text tPower;
    public Text tUpgrade1;
    public Text tUpgrade2;
    public SkeletonGraphic shipAnimation;
    /// <summary>
    /// Declared here but never assigned or read in this class.
    /// </summary>
    SkeletonRenderer skeletonRenderer;
    public List<Button> listShipSmallButton;
    public Image shipIcon;
    public Text tShipName;
    public Text tBuyByCoin;
    public Text tBuyByInApp;

    /// <summary>
    /// Backing field for currentShipId; its old value indexes the small-button list in the setter,
    /// so it must stay a valid button index.
    /// </summary>
    int _currentShipId;
    ShipSaveInfo shipSaveInfo;
    public GameObject locked, unlocked;
    /// <summary>
    /// Skin index passed to GameManager.GetShipSaveInfo and used to pick the Spine data asset, so
    /// each skin keeps its own unlock and upgrade state.
    /// </summary>
    public int currentShipSkin;

    private void OnEnable()
    {
        InitText();
        // Assigning the id to itself still runs the full setter, refreshing labels, prices and
        // button colours with currency that may have changed while the popup was hidden.
        currentShipId = _currentShipId;
    }

    void InitText()
    {
        tLimit.text = LanguageManager.GetText(LanguageKey.btn_limit_lv);
        tPower.text = LanguageManager.GetText(LanguageKey.title_power);
    }

    public Image iLevelLimitValue;
    private Color buttonColorNormal = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Half-alpha greyish tint marks an upgrade or unlock button whose conditions are not met; the
    /// handlers still run when it is clicked and recheck the conditions.
    /// </summary>
    private Color buttonColorLock = new Color(0.5f, 0.6f, 0.5f, 0.5f);
    public Image iPowerValue;

    public Text tUpgradeLevelLimitPrice;
    public Text tUpgradePowerPrice;

    int _levelLimit;
    /// <summary>
    /// Level limit runs from 9 to 12, so levelLimit - 9 indexes bulletLevelPrice and the three
    /// entries per ship in conditionLimit. Assigning an unchanged value does nothing.
    /// </summary>
    public int levelLimit
    {
        get { return _levelLimit; }
        set
        {
            if (value != _levelLimit)
            {
                if (value <= 12)
                {
                    _levelLimit = value;
                    // Bar fills against the cap of 12; a level limit of 9 shows 0.75.
                    iLevelLimitValue.fillAmount = ((float)value / 12);
                    // At 12 there is no next price, so the label is left as it is and the
                    // button-status method shows the max text.
                    if (value < 12)
                        coinUpgradeBulletLevel = GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice[levelLimit - 9];
                }
                else
                {
                    tUpgradeLevelLimitPrice.text = LanguageManager.GetText(LanguageKey.title_max);
                }
            }
        }
    }

    int _power;
    int _coinUnlock;
    int _crystalUnlock;
    /// <summary>
    /// Three required player levels per ship, indexed as shipId * 3 + (levelLimit - 9). For ship 2
    /// at level limit 10 that is index 7, which needs level 8. 27 entries cover nine ships.
    /// </summary>
    int[] conditionLimit = { 1, 6, 11, 2, 7, 12, 3, 8, 13, 5, 10, 15, 14, 19, 24, 23, 29, 35, 30, 37, 44, 38, 45, 52, 44, 54, 64 };
    /// <summary>
    /// Seven required player levels per ship, indexed as shipId * 7 + (power - 10). For ship 1 at
    /// power 12 that is index 9, which needs level 7. 63 entries cover nine ships.
    /// </summary>
    int[] conditionPower = { 0, 3, 6, 9, 12, 15, 18, 1, 4, 7, 10, 13, 16, 19, 2, 5, 8, 11, 14, 17, 21, 5, 9, 13, 17, 21, 25, 29, 13, 17, 21, 25, 29, 33, 37, 22, 27, 32, 37, 42, 47, 52, 29, 34, 39, 44, 49, 54, 59, 36, 41, 46, 51, 56, 61, 66, 43, 48, 53, 58, 63, 68, 73 };
    /// <summary>
    /// Player level needed to unlock ships 3 to 8, indexed by shipId - 3; ships 0 to 2 have no
    /// entry.
    /// </summary>
    int[] unlockLevel = { 4, 12, 20, 28, 35, 42 };

    public Text tUnlockPrice;
    public Text tUnlockPriceAlpha;
    public Image iUnlockPriceIcon;
    public Button bUpgradePower, bUpgradeLevelLimit, bUnlock;

    /// <summary>
    /// Power runs from 10 to 17, so power - 10 indexes powerLevelPrice and the seven entries per
    /// ship in conditionPower. The bar fills against 17, so power 10 shows about 0.59.
    /// </summary>
    public int power
    {
        get { return _power; }
        set
        {
            if (value != _power)
            {
                if (value <= 17)
                {
                    _power = value;
                    iPowerValue.fillAmount = ((float)value / 17);
                    if (value < 17)
                        coinUpgradePower = GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice[power - 10];
                }
                else
                {
                    tUpgradePowerPrice.text = LanguageManager.GetText(LanguageKey.title_max);
                }
            }
        }
    }

    /// <summary>
    /// Storing a positive price also shows it with the coin icon; zero or negative only stores the
    /// value, so a ship priced only in crystals keeps the crystal display.
    /// </summary>
    int coinUnlock
    {
        get { return _coinUnlock; }
        set
        {
            _coinUnlock = value;
            if (value > 0)
            {
                tUnlockPrice.text = value.ToString();
                tUnlockPriceAlpha.text = "";
                iUnlockPriceIcon.sprite = GameDefine.instance.sprCoin;
                GameManager.SetNativeSize(iUnlockPriceIcon, 72, -1);
            }
        }
    }

    /// <summary>
    /// Same as coinUnlock but with the crystal icon. InitShipInfo sets this after coinUnlock, so a
    /// positive crystal price overwrites the coin price shown.
    /// </summary>
    int crystalUnlock
    {
        get { return _crystalUnlock; }
        set
        {
            _crystalUnlock = value;
            if (value > 0)
            {
                tUnlockPrice.text = value.ToString();
                tUnlockPriceAlpha.text = "";
                iUnlockPriceIcon.sprite = GameDefine.instance.sprCrystal;
                GameManager.SetNativeSize(iUnlockPriceIcon, 72, -1);
            }
        }
    }

    int _coinUpgradeBulletLevel;
    /// <summary>
    /// Price of the next level-limit step; setting it also writes the label.
    /// </summary>
    int coinUpgradeBulletLevel
    {
        get { return _coinUpgradeBulletLevel; }
        set
        {
            _coinUpgradeBulletLevel = value;
            tUpgradeLevelLimitPrice.text = value.ToString();
        }
    }

    int _coinUpgradePower;
    /// <summary>
    /// Price of the next power step; setting it also writes the label.
    /// </summary>
    int coinUpgradePower
    {
        get { return _coinUpgradePower; }
        set
        {
            _coinUpgradePower = value;
            tUpgradePowerPrice.text = value.ToString();
        }
    }

    /// <summary>
    /// Switching ships first restores the old ship's small button to the normal background, then
    /// highlights the new one. After that it reloads the ship data and recomputes the three button
    /// states.
    /// </summary>
    public int currentShipId
    {
        get { return _currentShipId; }
        set
        {
            listShipSmallButton[_currentShipId].image.sprite = GameDefine.instance.sprSmallSpaceShipBg;
            _currentShipId = value;
            listShipSmallButton[value].image.sprite = GameDefine.instance.sprSmallSpaceShipBgChoosing;
            InitShipInfo();
            InitButtonUnlockStatus();
            InitButtonUpgradePowerStatus();
            InitButtonUpgradeLevelLimitStatus();
            tShipName.text = GameDefine.instance.listShipInfo[currentShipId].shipName;
        }
    }
    /// <summary>
    /// Loads the selected ship and skin into the popup: Spine animation, locked or unlocked panel,
    /// stored power and level limit, unlock prices and next-step prices. The guards on the price
    /// lists skip the price update once the last step is reached.
    /// </summary>
    void InitShipInfo()
    {
        ChangeDataAsset(GameDefine.instance.listShipInfo[currentShipId].listSkinSpineDataAsset[currentShipSkin]);
        shipSaveInfo = GameManager.GetShipSaveInfo(currentShipId, currentShipSkin);
        // isUnlocked is stored as a SafeInt, where 1 means owned.
        if (shipSaveInfo.isUnlocked.GetValue() == 1)
        {
            locked.SetActive(false);
            unlocked.SetActive(true);
        }
        else
        {
            locked.SetActive(true);
            unlocked.SetActive(false);
        }
        power = shipSaveInfo.power.GetValue();
        levelLimit = shipSaveInfo.levelLimit.GetValue();
        coinUnlock = GameDefine.instance.listShipInfo[currentShipId].unLockPrice;
        crystalUnlock = GameDefine.instance.listShipInfo[currentShipId].unlockCrystalPrice;
        if (levelLimit - 9 < GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice.Count)
            coinUpgradeBulletLevel = GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice[levelLimit - 9];
        if (GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice.Count > power - 10)
            coinUpgradePower = GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice[power - 10];

        // For a ship that still needs a higher player level, the unlock label shows the
        // requirement instead of the price just written by the unlock setters.
        if (currentShipId >= 3)
        {
            int requiredLevel = unlockLevel[currentShipId - 3];
            if (requiredLevel > GameManager.dataSave.levelMax.GetValue())
            {
                tUnlockPrice.text = LanguageManager.GetText(LanguageKey.msg_require_level).Replace("{0}", requiredLevel.ToString());
                tUnlockPriceAlpha.text = "";
            }
        }
    }

    void Start()
    {
        InitSmallButton();
    }

    void InitSmallButton()
    {
        // Each button gets the first skin sprite of the ship at its index, so listShipInfo needs
        // at least as many entries as there are buttons.
        for (int i = 0; i < listShipSmallButton.Count; i++)
        {
            // Copies the index so each click handler captures its own ship id, not the shared loop
            // variable.
            int id = i;
            listShipSmallButton[i].transform.GetChild(0).GetComponent<Image>().sprite = GameDefine.instance.listShipInfo[i].listSkinSprites[0];
            listShipSmallButton[i].onClick.AddListener(() =>
            {
                SoundManager.instance.PlaySound(AudioClipType.CLICK);
                currentShipId = id;
            });
        }
        // Selecting ship 0 also fires the setter, so the popup shows valid data from the first
        // frame.
        currentShipId = 0;
    }

    /// <summary>
    /// Click handler for the level-limit upgrade. The same three checks as
    /// InitButtonUpgradeLevelLimitStatus apply: required player level, enough coins, and a limit
    /// below 12. When any check fails, only the button state is refreshed.
    /// </summary>
    public void UpgradeLevelMLimit()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        if (levelLimit - 9 < GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice.Count)
        {
            int upgradeBulletPrice = GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice[levelLimit - 9];
            int requireLevel = conditionLimit[currentShipId * 3 + (levelLimit - 9)];

            if (GameManager.dataSave.levelMax.GetValue() >= requireLevel && GameManager.dataSave.coin.GetValue() >= upgradeBulletPrice && levelLimit < 12)
            {
                // Daily quest and achievement progress count each successful upgrade of either
                // kind.
                DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_UPGRADE_SPACESHIP_1_TIME, 1);
                AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_upgrade).completedValue++;

                GameManager.dataSave.coin = new SafeInt(GameManager.dataSave.coin.GetValue() - upgradeBulletPrice);
                // Raising the property first also refreshes the fill bar and the next price before
                // the value is saved.
                levelLimit += 1;
                GameManager.GetShipSaveInfo(currentShipId, currentShipSkin).levelLimit = new SafeInt(levelLimit);

                SoundManager.instance.PlaySound(AudioClipType.UPGRADE);
                GameManager.SaveData();
            }
        }
        // Both buttons are refreshed because the spent coins can make the other upgrade
        // unaffordable.
        InitButtonUpgradeLevelLimitStatus();
        InitButtonUpgradePowerStatus();
    }

    /// <summary>
    /// Click handler for the power upgrade, with the same checks as InitButtonUpgradePowerStatus:
    /// required player level, enough coins, and power below 17.
    /// </summary>
    public void UpgradePower()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        if (GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice.Count > power - 10)
        {
            int upgradePowerPrice = GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice[power - 10];
            int requireLevel = conditionPower[currentShipId * 7 + (power - 10)];

            if (GameManager.dataSave.levelMax.GetValue() >= requireLevel && GameManager.dataSave.coin.GetValue() >= upgradePowerPrice && power < 17)
            {
                DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_UPGRADE_SPACESHIP_1_TIME, 1);
                AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_upgrade).completedValue++;

                // The price was read before this increment, so the coins taken match the step just
                // bought, not the next one.
                power += 1;
                GameManager.dataSave.coin = new SafeInt(GameManager.dataSave.coin.GetValue() - upgradePowerPrice);
                GameManager.GetShipSaveInfo(currentShipId, currentShipSkin).power = new SafeInt(power);

                SoundManager.instance.PlaySound(AudioClipType.UPGRADE);
                GameManager.SaveData();
            }
        }
        InitButtonUpgradePowerStatus();
        InitButtonUpgradeLevelLimitStatus();
    }
    /// <summary>
    /// Buys the current ship and skin, trying crystals first and then coins. The prices are the
    /// values InitShipInfo last set through coinUnlock and crystalUnlock.
    /// </summary>
    public void Unlock()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        // Ships 0-2 have no level requirement; unlockLevel starts at ship 3.
        int requireLevel = currentShipId >= 3 ? unlockLevel[currentShipId - 3] : 0;
        if (GameManager.dataSave.levelMax.GetValue() >= requireLevel)
        {
            if (crystalUnlock > 0 && GameManager.dataSave.crystal.GetValue() >= crystalUnlock)
            {
                GameManager.dataSave.crystal = new SafeInt(GameManager.dataSave.crystal.GetValue() - crystalUnlock);
                // The crystal path reaches the save entry through a flat list with four slots per
                // ship, while the coin path below goes through GetShipSaveInfo.
                GameManager.dataSave.listShipSaveInfo[currentShipId * 4 + currentShipSkin].isUnlocked = new SafeInt(1); ;
                // Reloading shows the unlocked panel and current values once the flag is set.
                InitShipInfo();
                SoundManager.instance.PlaySound(AudioClipType.COIN);
                GameManager.SaveData();
            }
            else if (coinUnlock > 0 && coinUnlock <= GameManager.dataSave.coin.GetValue())
            {
                GameManager.dataSave.coin = new SafeInt(GameManager.dataSave.coin.GetValue() - coinUnlock);
                GameManager.GetShipSaveInfo(currentShipId, currentShipSkin).isUnlocked = new SafeInt(1); ;
                InitShipInfo();
                SoundManager.instance.PlaySound(AudioClipType.COIN);
                GameManager.SaveData();
            }
        }
        InitButtonUnlockStatus();
        InitButtonUpgradePowerStatus();
        InitButtonUpgradeLevelLimitStatus();
    }

    /// <summary>
    /// Swaps the Spine skeleton shown in the popup; Initialize(true) rebuilds it so the new asset
    /// takes effect at once.
    /// </summary>
    public void ChangeDataAsset(SkeletonDataAsset skeleton)
    {
        shipAnimation.skeletonDataAsset = skeleton;
        shipAnimation.Initialize(true);
    }

    /// <summary>
    /// Colours the power button and sets its caption. If the list has no further price, it shows
    /// max. When both the coin and level checks fail, the level message is written last and wins.
    /// </summary>
    private void InitButtonUpgradePowerStatus()
    {
        if (GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice.Count > power - 10)
        {
            int upgradePowerPrice = GameDefine.instance.listShipInfo[currentShipId].powerLevelPrice[power - 10];
            int requireLevel = conditionPower[currentShipId * 7 + (power - 10)];
            if (GameManager.dataSave.levelMax.GetValue() >= requireLevel && GameManager.dataSave.coin.GetValue() >= upgradePowerPrice && power < 17)
            {
                bUpgradePower.image.color = buttonColorNormal;
                tUpgrade2.text = LanguageManager.GetText(LanguageKey.title_upgrade);
            }
            else
            {
                bUpgradePower.image.color = buttonColorLock;

                if (GameManager.dataSave.coin.GetValue() < upgradePowerPrice)
                    tUpgrade2.text = LanguageManager.GetText(LanguageKey.msg_not_enough_gold_1);
                if (GameManager.dataSave.levelMax.GetValue() < requireLevel)
                    tUpgrade2.text = LanguageManager.GetText(LanguageKey.msg_require_level).Replace("{0}", requireLevel.ToString());
            }
        }
        else
        {
            bUpgradePower.image.color = buttonColorLock;
            tUpgrade2.text = LanguageManager.GetText(LanguageKey.title_max);
        }
    }

    /// <summary>
    /// Mirrors InitButtonUpgradePowerStatus for the level limit, using bulletLevelPrice and
    /// conditionLimit.
    /// </summary>
    private void InitButtonUpgradeLevelLimitStatus()
    {
        if (levelLimit - 9 < GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice.Count)
        {
            int upgradeBulletPrice = GameDefine.instance.listShipInfo[currentShipId].bulletLevelPrice[levelLimit - 9];
            int requireLevel = conditionLimit[currentShipId * 3 + (levelLimit - 9)];
            if (GameManager.dataSave.levelMax.GetValue() >= requireLevel && GameManager.dataSave.coin.GetValue() >= upgradeBulletPrice && levelLimit < 12)
            {
                bUpgradeLevelLimit.image.color = buttonColorNormal;
                tUpgrade1.text = LanguageManager.GetText(LanguageKey.title_upgrade);
            }
            else
            {
                bUpgradeLevelLimit.image.color = buttonColorLock;

                if (GameManager.dataSave.coin.GetValue() < upgradeBulletPrice)
                    tUpgrade1.text = LanguageManager.GetText(LanguageKey.msg_not_enough_gold_1);
                if (GameManager.dataSave.levelMax.GetValue() < requireLevel)
                    tUpgrade1.text = LanguageManager.GetText(LanguageKey.msg_require_level).Replace("{0}", requireLevel.ToString());
            }
        }
        else
        {
            bUpgradeLevelLimit.image.color = buttonColorLock;
            tUpgrade1.text = LanguageManager.GetText(LanguageKey.title_max);
        }
    }

    /// <summary>
    /// Only ships 3 and up are handled here; for ships 0 to 2 the unlock button colour and label
    /// keep whatever an earlier call set.
    /// </summary>
    void InitButtonUnlockStatus()
    {
        if (currentShipId >= 3)
        {
            int requiredLevel = unlockLevel[currentShipId - 3];
            if (GameManager.dataSave.levelMax.GetValue() >= requiredLevel)
            {
                if (crystalUnlock > 0 && GameManager.dataSave.crystal.GetValue() >= crystalUnlock)
                {
                    bUnlock.image.color = buttonColorNormal;
                    tUnlockPrice.text = crystalUnlock.ToString();
                    tUnlockPriceAlpha.text = "";
                }
                else if (coinUnlock > 0 && coinUnlock <= GameManager.dataSave.coin.GetValue())
                {
                    tUnlockPrice.text = coinUnlock.ToString();
                    tUnlockPriceAlpha.text = "";
                    bUnlock.image.color = buttonColorNormal;
                }
                else
                {
                    bUnlock.image.color = buttonColorLock;
                    // A ship with a crystal price always reports missing crystals, even when it
                    // also has a coin price.
                    if (crystalUnlock > 0)
                    {
                        tUnlockPrice.text = LanguageManager.GetText(LanguageKey.msg_not_enough_crystal_1);
                        tUnlockPriceAlpha.text = crystalUnlock.ToString();
                    }
                    else
                    {
                        tUnlockPrice.text = LanguageManager.GetText(LanguageKey.msg_not_enough_gold_1);
                        tUnlockPriceAlpha.text = coinUnlock.ToString();
                    }
                }
            }
            else
            {
                bUnlock.image.color = buttonColorLock;
                // The newline puts the level number on its own line under the message.
                tUnlockPrice.text = LanguageManager.GetText(LanguageKey.msg_require_level).Replace("{0}", "\n" + (requiredLevel).ToString());
                tUnlockPriceAlpha.text = "";
            }
        }
    }

    /// <summary>
    /// Steps the selection by one ship, within ids 0 to 8.
    /// </summary>
    public void NextId()
    {
        if (currentShipId < 8)
            currentShipId++;
    }
    public void BackId()
    {
        if (currentShipId > 0)
            currentShipId--;
    }
}
