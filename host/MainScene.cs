/*
 * Builds the main scene in code. Build creates the root objects, Root appends each to boot in
 * creation order, and Build returns that list. Static fields carry the shared objects (windows,
 * popups, spin, chest, the language grid, GameDefine) from the steps that create them to the
 * partial jobs that wire them. That makes the order inside Build binding: windows and top bar
 * before Define, popups before the timers, and all base objects before Campaign, Modes,
 * ShopAndRewards and Meta. Data tables and prefab counts are fixed values here.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;
using TimeCount = TimeCountExtension.TimeCountExtension;
using TimeCountItem = TimeCountExtension.TimeCountItem;

/// <summary>
/// The main scene as the editor would hold it: every object built inactive and wired, returned as
/// the list of roots in boot order.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// Roots in the order Root created them; Build returns this list as the boot order.
    /// </summary>
    static List<GameObject> boot;
    static Transform canvas;
    static GameObject menu, selectLevel, gamePlay, topBar;
    static Image fade;
    static GameplayControl gameplay;
    /// <summary>
    /// Filled by Popups with one entry per PopupName. Every job reads it to find a popup's object.
    /// </summary>
    static Dictionary<PopupName, GameObject> popups;
    /// <summary>
    /// spin, chest and languageGrid are set inside Popup's switch, so they stay null until Popups
    /// has run.
    /// </summary>
    static SpinControl spin;
    static ChestGroupControl chest;
    static GridView languageGrid;
    static GameDefine define;

    // Each job's own objects and wiring, in MainScene.<Job>.cs.
    static partial void Campaign();
    static partial void Modes();
    static partial void ShopAndRewards();
    static partial void Meta();

    /// <summary>
    /// Build makes a new boot list and popups dictionary on each call and reassigns the other
    /// static fields as its steps run.
    /// </summary>
    public static List<GameObject> Build()
    {
        boot = new List<GameObject>();
        popups = new Dictionary<PopupName, GameObject>();
        MainCamera();
        // The canvas is made with Obj, not Root, and joins boot only after Services. It follows
        // the managers in boot order even though windows and popups are built under it first.
        GameObject ui = Obj("Canvas");
        canvas = ui.transform;
        // Windows and TopBarAndFade must precede Define, whose window list, topBar and fadeImage
        // point at the objects they create.
        Windows();
        TopBarAndFade();
        Define();
        Root("LanguageManager").AddComponent<LanguageManager>();
        Root("GameManager").AddComponent<GameManager>();
        Sound();
        // Popups must precede TimeCounts, which reads spin and chest, and the four jobs, which
        // read popups.
        Popups();
        Root("LoadGameData").AddComponent<LoadGameData>();
        Root("PoolManager").AddComponent<PoolManager>();
        TimeCounts();
        Services();
        boot.Add(ui);
        // Background writes into gameplay, so it needs Windows. The four jobs come after every
        // base object exists.
        Background();
        Campaign();
        Modes();
        ShopAndRewards();
        Meta();
        TestScenes.AddReporter(boot);
        ButtonImages(boot);
        return boot;
    }

    /// <summary>
    /// The only path into boot: creating a root through it fixes that root's place in the returned
    /// order.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject go = Obj(name);
        boot.Add(go);
        return go;
    }

    static void MainCamera()
    {
        GameObject go = Root("Main Camera");
        go.tag = "MainCamera";
        // Orthographic size 6.2 shows 12.4 world units top to bottom, and z -10 keeps the camera
        // in front of objects at z 0.
        go.AddComponent<Camera>().orthographicSize = 6.2f;
        go.transform.position = new Vector3(0f, 0f, -10f);
    }

    // WINDOWS //
    /// <summary>Levels on the map: the ones the data files hold.</summary>
    const int LevelCount = 4;

    static void Windows()
    {
        // The three windows are created inactive; the top bar later is not.
        menu = Obj("Menu", canvas, false);
        menu.AddComponent<MenuControl>();

        selectLevel = Obj("SelectLevel", canvas, false);
        SelectLevelControl select = selectLevel.AddComponent<SelectLevelControl>();
        // The CameraDrag sits on the same object; Campaign sets its button layer mask and
        // minPoint.
        select.cameraDrag = selectLevel.AddComponent<CameraDrag>();
        select.listTabButton = Many<Button>("Tab", selectLevel.transform, 3);
        select.endlessUI.SetActive(false);
        select.bossUI.SetActive(false);
        // Each button gets layer 11, which Campaign's cameraDrag.buttonLayer tests, a 1.2 × 1.2
        // collider and its 1-based level number.
        for (int i = 1; i <= LevelCount; i++)
        {
            GameObject go = Obj("Level_" + i, select.levelButtonGroup.transform);
            go.layer = LevelButtonLayer;
            go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
            LevelButton button = go.AddComponent<LevelButton>();
            button.level = i;
            button.listStars = Many<SpriteRenderer>("Star", button.starGroup.transform, 3);
            // Levels zigzag up the map with x = 1.5 for even i, -1.5 for odd, and y = -7 + 3i.
            // Level 1 sits at (-1.5, -4), level 2 at (1.5, -1) and level 4 at (1.5, 5).
            go.transform.localPosition = new Vector3(i % 2 == 0 ? 1.5f : -1.5f, -7f + i * 3f, 0f);
        }

        // The gameplay UI and the player come first, so they are awake when GameplayControl.OnEnable starts a game.
        gamePlay = Obj("GamePlay", canvas, false);
        GameplayPopupControl ui = Obj<GameplayPopupControl>("GameplayUI", gamePlay.transform);
        ui.listEndlessModeLife = Many<Image>("Life", ui.transform, 3);
        Player player = PlayerShip(gamePlay.transform);
        gameplay = Obj<GameplayControl>("GameplayControl", gamePlay.transform);
        // GameplayControl holds the UI, the ship and its controller; Campaign and Background reach
        // them through gameplay.
        gameplay.gameplayPopupControl = ui;
        gameplay.player = player;
        gameplay.playerController = player.playerCtrl;
    }

    /// <summary>
    /// A tagged trigger body plus its controller. Player.playerCtrl links the two components on the
    /// same object.
    /// </summary>
    static Player PlayerShip(Transform parent)
    {
        GameObject go = Obj("Player", parent);
        go.tag = "Player";
        Body<BoxCollider2D>(go);
        PlayerController controller = go.AddComponent<PlayerController>();
        Player player = go.AddComponent<Player>();
        player.playerCtrl = controller;
        // lazer8 is tagged "bull" like the pooled bullet prefab and gets its own trigger body and
        // BulletController.
        player.lazer8.tag = "bull";
        Body<BoxCollider2D>(player.lazer8);
        player.bullLazer8 = player.lazer8.AddComponent<BulletController>();
        return player;
    }

    static void TopBarAndFade()
    {
        // The top bar is created active, unlike the windows. The fade image starts fully opaque
        // black.
        topBar = Obj("TopBar", canvas);
        topBar.AddComponent<TopBarControl>();
        fade = Obj<Image>("Fade", canvas);
        fade.color = new Color(0f, 0f, 0f, 1f);
    }

    // GAME DEFINE //
    static readonly int[] questNeed = { 1000, 2, 30, 1000, 1000, 3, 2, 1, 1000, 2, 5, 3, 1, 2, 1, 1, 1 };
    /// <summary>
    /// Parallel tables for the ten ships: index i holds ship i's name, coin unlock price and
    /// crystal unlock price.
    /// </summary>
    static readonly string[] shipNames = { "Falcon", "Viper", "Hornet", "Thunder Blade", "Phantom Assassin", "Sound Breaker", "Pirate King", "Terminator", "Specter", "Aurora" };
    static readonly int[] shipCoin = { 0, 5000, 10000, 20000, 40000, 60000, 80000, 100000, 150000, 0 };
    static readonly int[] shipCrystal = { 0, 0, 0, 0, 0, 0, 150, 200, 250, 300 };

    static void Define()
    {
        GameDefine d = Root("GameDefine").AddComponent<GameDefine>();
        define = d;
        d.password = StringValuables.password;
        // Seventeen quests, one per id: questNeed[i] becomes the valueNeed of (IDDailyQuest)i, so
        // questNeed must hold at least 17 entries.
        d.listAllDailyQuestModule = List(17, i => new DailyQuestSaveModule { id = (IDDailyQuest)i, valueNeed = questNeed[i] });
        d.listShipInfo = List(10, Ship);
        // These entries hold menu, selectLevel and gamePlay, which are still null unless Windows
        // has run.
        d.listWindow = new List<WindowInfo>
        {
            new WindowInfo { name = "Menu", gameWindow = GameWindow.GW_MENU, windowObject = menu },
            new WindowInfo { name = "SelectLevel", gameWindow = GameWindow.GW_SELECT_LEVEL, windowObject = selectLevel },
            new WindowInfo { name = "GamePlay", gameWindow = GameWindow.GW_PLAY, windowObject = gamePlay },
        };
        d.topBar = topBar;
        d.fadeImage = fade;
        d.listItemsSpr = Sprites(6);
        d.listAchievementIconSpr = Sprites(30);
        d.listBonusSprites = Sprites(11);
        d.listMapLevelButtonSprite = Sprites(3);
        // PoolPrefabs fills define's prefab fields, which Campaign and Modes read later.
        PoolPrefabs(d);
    }

    /// <summary>
    /// Upgrade prices scale with both ship and level. Bullet level k costs (i + 1)(k + 1)·2000 and
    /// power level k costs (i + 1)(k + 1)·1000. So ship 0's bullet levels cost 2000, 4000 and 6000,
    /// and ship 9's power level 6 costs 70000.
    /// </summary>
    static ShipInfo Ship(int i)
    {
        return new ShipInfo
        {
            shipName = shipNames[i],
            unLockPrice = shipCoin[i],
            unlockCrystalPrice = shipCrystal[i],
            bulletLevelPrice = List(3, k => (i + 1) * (k + 1) * 2000),
            powerLevelPrice = List(7, k => (i + 1) * (k + 1) * 1000),
            listSkinSprites = Sprites(4),
            listSkinBulletSprites = Sprites(4),
            listSubBulletSprites = Sprites(4),
            listSkinSpineDataAsset = List(4, k => new SkeletonDataAsset()),
        };
    }

    // Pooled prefabs: the pooled component plus what its Awake looks up and a collider where it hits.
    static void PoolPrefabs(GameDefine d)
    {
        // One enemy prefab only; Campaign later sets its layer to EnemyLayer.
        d.listEnemyPrefaps = new List<GameObject> { Prefab("Enemy", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<EnemyFly>();
            // Ten skins as children, with only Skin0 created active.
            go.AddComponent<EnemyFlyAnimation>().listEnemySkin = List(10, i =>
                new EnemyFlyAnimation.EnemySkinStruct { than = Obj<SpriteRenderer>("Skin" + i, go.transform, i == 0) });
            go.AddComponent<Enemy>();
        }) };
        d.stonePrefap = Prefab("Stone", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<Stone>();
        });
        // Tagged "bull", as the ship's lazer8 is; the boss bullet below is tagged "BossBull"
        // instead.
        d.bulletPrefap = Prefab("Bullet", go =>
        {
            Body<BoxCollider2D>(go);
            go.AddComponent<BulletController>();
        }, "bull");
        d.bonusPrefap = Prefab("Bonus", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<BonusController>();
        });
        d.enemyBulletPrefap = Prefab("EnemyBullet", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<EnemyBullet>();
        });
        d.enemyDieEffectPrefap = Prefab("EnemyClearEffect", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<AudioSource>();
            go.AddComponent<EnemyClearEffect>().listSprites = Sprites(4);
        });
        d.bullShield9Prefap = Prefab("BullShield9", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<BullShield9>();
        });
        d.bossBulletPrefap = Prefab("BossBullet", go =>
        {
            Body<CircleCollider2D>(go);
            go.AddComponent<BossBullet>();
        }, "BossBull");
        d.hitBossEffect = Prefab("HitBossEffect", go =>
        {
            go.AddComponent<ParticleSystem>();
            go.AddComponent<HitBossEffect>();
        });
        d.hitEnemyEffect = Prefab("HitEnemyEffect", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<HitEnemyEffect>();
        });
        d.stoneBreackEffectPrefap = Prefab("StoneClearEffect", go =>
        {
            go.AddComponent<AudioSource>();
            go.AddComponent<StoneClearEffect>();
        });
        d.starMoveEffectPrefap = Prefab("StarMoveEffect", go => go.AddComponent<StarMoveEffect>());
        d.rewardEffectPrefap = Prefab("RewardEffect", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<RewardEffect>();
        });
        d.shipExplosionPrefap = Prefab("ShipDieEffect", go => go.AddComponent<ShipDieEffect>());
        d.rocketHitEnemyEffectPrefap = Prefab("RocketHitEnemy", go => go.AddComponent<RocketHitEnemy>());
    }

    /// <summary>
    /// The shared body for pooled hitters: a sprite, a Rigidbody2D with gravity off so it does not
    /// fall, and a trigger collider of type T.
    /// </summary>
    static void Body<T>(GameObject go) where T : Collider2D
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        go.AddComponent<T>().isTrigger = true;
    }

    // SOUND //
    static void Sound()
    {
        // One AudioStruct per AudioClipType value, in the enum's order, each holding a new
        // AudioClip.
        SoundManager sound = Root("SoundManager").AddComponent<SoundManager>();
        sound.ListAudio = Array.ConvertAll((AudioClipType[])Enum.GetValues(typeof(AudioClipType)),
            type => new SoundManager.AudioStruct { type = type, clip = new AudioClip() });
    }

    // POPUPS //
    static void Popups()
    {
        PopupManager manager = Root("PopupManager").AddComponent<PopupManager>();
        Transform root = Obj("Popups", canvas).transform;
        // One popup per PopupName value. Each is an inactive object with a 70% opaque black image
        // and a Board child, registered in popups and the manager before Popup adds its control.
        foreach (PopupName name in Enum.GetValues(typeof(PopupName)))
        {
            GameObject go = Obj(name.ToString(), root, false);
            go.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.7f);
            // Board is made as the popup's first child, which Board() depends on through
            // GetChild(0).
            GameObject board = Obj("Board", go.transform);
            popups[name] = go;
            manager.listPopup.Add(new PopupStruct { popup = name, popupObj = go, board = board });
            Popup(name, go, board.transform);
        }
        // These links run after the loop, so they hold whatever order PopupName lists its values
        // in. languageGrid and the mail-us control exist only once their own cases have run.
        popups[PopupName.POPUP_SETTING].GetComponent<PopupSettingControl>().gridView = languageGrid;
        popups[PopupName.POPUP_RATE].GetComponent<PopupRateControl>().popupMailUsControl =
            popups[PopupName.POPUP_MAIL_US].GetComponent<PopupMailUsControl>();
    }

    static void Popup(PopupName name, GameObject go, Transform board)
    {
        // A name with no case keeps just its image and board.
        switch (name)
        {
            case PopupName.POPUP_LEVEL:
                // Six item slots typed (ItemType)0 to 5, each priced 1000.
                go.AddComponent<PopupLevel>().listItems = List(6, i =>
                {
                    ItemModule item = Obj<Button>("Item" + i, board).gameObject.AddComponent<ItemModule>();
                    item.type = (ItemType)i;
                    item.price = 1000;
                    return item;
                });
                break;
            case PopupName.POPUP_SAVE_LIFE: go.AddComponent<PopupSaveMe>(); break;
            case PopupName.POPUP_WIN:
                PopupWin win = go.AddComponent<PopupWin>();
                // Win and lose get the same X2 object and four result rows; Campaign's Bonus later
                // adds the X2 button.
                win.buttonX2 = Obj<ButtonX2>("X2", board);
                win.tTime = Row("Time", board);
                win.tGold = Row("Gold", board);
                win.tBossKill = Row("BossKill", board);
                win.tTotalGold = Row("TotalGold", board);
                break;
            case PopupName.POPUP_LOSE:
                PopupLose lose = go.AddComponent<PopupLose>();
                lose.buttonX2 = Obj<ButtonX2>("X2", board);
                lose.tTime = Row("Time", board);
                lose.tGold = Row("Gold", board);
                lose.tBossKill = Row("BossKill", board);
                lose.tTotalGold = Row("TotalGold", board);
                break;
            case PopupName.POPUP_PAUSE: go.AddComponent<PopupPause>(); break;
            case PopupName.POPUP_BUY_ITEM: go.AddComponent<PopupBuyItemControl>(); break;
            case PopupName.POPUP_UPGRADE_SHIP:
                go.AddComponent<PopupUpgradeShip>().listShipSmallButton = Buttons<Image>("Ship", board, 9);
                break;
            case PopupName.POPUP_SELECT_START_SHIP:
                // Nine start ships with ids 0-8, each priced 2000.
                go.AddComponent<PopupSelectStartShipControl>().listShipItems = List(9, i =>
                {
                    SelectStartShipItem item = Obj<Button>("Ship" + i, board).gameObject.AddComponent<SelectStartShipItem>();
                    item.id = i;
                    item.price = 2000;
                    return item;
                });
                break;
            case PopupName.POPUP_QUEST: Quest(go, board); break;
            case PopupName.POPUP_REWARDED:
                PopupRewardControl reward = go.AddComponent<PopupRewardControl>();
                reward.listRewardIcon = Many<Image>("Icon", board, 5);
                reward.listRewardText = Many<Text>("Value", board, 5);
                break;
            case PopupName.POPUP_SETTING: go.AddComponent<PopupSettingControl>(); break;
            case PopupName.POPUP_SHOP: Shop(go, board); break;
            case PopupName.POPUP_DAILY_REWARD:
                DailyRewardControl daily = go.AddComponent<DailyRewardControl>();
                daily.gridView = Grid<DailyRewardItem>(board);
                // 28 days, each built by DailyGift from its day index 0-27.
                daily.listDailyReward = List(28, DailyGift);
                break;
            case PopupName.POPUP_SPIN_CHEST:
                go.AddComponent<SpinChestControl>();
                // spin and chest are kept in static fields for TimeCounts and SpinAndChestButtons.
                spin = Obj<SpinControl>("Spin", board);
                spin.spinItemPrefap = Prefab("SpinItem", p => p.AddComponent<SpinItem>());
                spin.listItems = List(14, SpinSlot);
                chest = Obj<ChestGroupControl>("Chest", board);
                break;
            case PopupName.POPUP_OTHER: go.AddComponent<PopupOtherControl>(); break;
            case PopupName.POPUP_RATE: go.AddComponent<PopupRateControl>().listStars = Many<Button>("Star", board, 5); break;
            case PopupName.POPUP_MAIL_US: go.AddComponent<PopupMailUsControl>(); break;
            case PopupName.POPUP_NOTIFY: go.AddComponent<PopupNotifyControl>(); break;
            case PopupName.POPUP_CHOOSE_LANGUAGE:
                go.AddComponent<PopupChooseLanguageControl>();
                languageGrid = Grid<ChooseLanguageItem>(board);
                break;
        }
    }

    /// <summary>The popup's board: its first child, the part that slides in.</summary>
    static Transform Board(Component popup)
    {
        // Index 0 is the Board child Popups creates first. Any child added to a popup before it
        // would shift every Board lookup.
        return popup.transform.GetChild(0);
    }

    /// <summary>A result value inside its own row (the popups show and hide the row).</summary>
    static Text Row(string name, Transform board)
    {
        // For example, Row("Gold", board) gives a Text named Gold inside a GoldRow object on the
        // board.
        return Obj<Text>(name, Obj(name + "Row", board).transform);
    }

    static void Quest(GameObject go, Transform board)
    {
        go.AddComponent<QuestControl>();
        DailyQuestControl quests = Obj<DailyQuestControl>("DailyQuest", board);
        quests.listDailyQuestItem = Many<DailyQuestItem>("Quest", quests.transform, 5);
        quests.listQuestBarImage = Many<Image>("Bar", quests.transform, 5);
        quests.listClaimButton = Buttons<Text>("Claim", quests.transform, 3);
        AchievementControl achievements = Obj<AchievementControl>("Achievement", board);
        achievements.gridView = Grid<AchievementItem>(achievements.transform);
        AchievementItem row = achievements.gridView.itemTemplate.GetComponent<AchievementItem>();
        row.listStars = Many<Image>("Star", row.transform, 6);
        On(row.bClaim, row.GetReward);
        // Tabs: the daily quests show first, the achievements on their tab.
        achievements.gameObject.SetActive(false);
        // Each tab shows its own panel and hides the other one.
        Click("TabDaily", board, () => { quests.gameObject.SetActive(true); achievements.gameObject.SetActive(false); });
        Click("TabAchievement", board, () => { quests.gameObject.SetActive(false); achievements.gameObject.SetActive(true); });
        Click("Close", board, () => PopupManager.instance.HidePopup(PopupName.POPUP_QUEST));
    }

    static void Shop(GameObject go, Transform board)
    {
        PopupShopControl shop = go.AddComponent<PopupShopControl>();
        ShopGoldControl gold = Obj<ShopGoldControl>("Gold", board);
        gold.gridView = Grid<ShopGoldItem>(gold.transform);
        ShopPackControl pack = Obj<ShopPackControl>("Pack", board);
        pack.gridView = Grid<ShopPackItem>(pack.transform);
        ShopPackItem packRow = pack.gridView.itemTemplate.GetComponent<ShopPackItem>();
        packRow.listItemIcon = Many<Image>("Icon", packRow.transform, 4);
        packRow.listItemValue = Many<Text>("Value", packRow.transform, 4);
        ShopMiscControl misc = Obj<ShopMiscControl>("Misc", board);
        misc.gridView = Grid<ShopMiscItem>(misc.transform);
        ShopCrystalControl crystal = Obj<ShopCrystalControl>("Crystal", board);
        crystal.gridView = Grid<ShopCrystalItem>(crystal.transform);
        // The four groups are listed gold, pack, misc, crystal; the named group fields below point
        // at the same objects.
        shop.listShopGroup = new List<ShopGroupBase> { gold, pack, misc, crystal };
        shop.goldGroup = gold.gameObject;
        shop.packGroup = pack.gameObject;
        shop.miscGroup = misc.gameObject;
        shop.crystalGroup = crystal.gameObject;
        shop.listButtonTabImage = Many<Image>("Tab", board, 4);
    }

    static readonly PackItemType[] giftType =
    {
        PackItemType.Coin, PackItemType.ItemPower, PackItemType.Crystal, PackItemType.ItemShield,
        PackItemType.Coin, PackItemType.ItemMissile, PackItemType.ChestNormal,
    };
    static readonly int[] giftQuantity = { 500, 1, 2, 1, 1000, 1, 1 };

    static DailyRewardControl.DailyRewardItemStruct DailyGift(int day)
    {
        // The last day, 27, gives one epic chest. Any other day takes slot day % 7, and its
        // quantity grows by the base amount per full week, except slot 6, the normal chest, which
        // stays 1. Day 11 is slot 4, Coin 1000 × (1 + 1) = 2000; day 14 is Coin 500 × 3 = 1500.
        bool last = day == 27;
        return new DailyRewardControl.DailyRewardItemStruct
        {
            type = last ? PackItemType.ChestEpic : giftType[day % 7],
            quantity = last ? 1 : giftQuantity[day % 7] * (day % 7 == 6 ? 1 : 1 + day / 7),
        };
    }

    /// <summary>
    /// Fourteen slots: entry i of spinType and spinQuantity together make spin.listItems[i].
    /// </summary>
    static readonly PackItemType[] spinType =
    {
        PackItemType.Coin, PackItemType.Crystal, PackItemType.ItemPower, PackItemType.Coin, PackItemType.ItemShield,
        PackItemType.ChestNormal, PackItemType.Coin, PackItemType.ItemMissile, PackItemType.Crystal,
        PackItemType.ItemHeart, PackItemType.Coin, PackItemType.ItemSuperPower, PackItemType.ChestEpic, PackItemType.Coin,
    };
    static readonly int[] spinQuantity = { 500, 1, 1, 1000, 1, 1, 2000, 1, 3, 1, 5000, 1, 1, 10000 };

    static DailyRewardControl.DailyRewardItemStruct SpinSlot(int i)
    {
        return new DailyRewardControl.DailyRewardItemStruct { type = spinType[i], quantity = spinQuantity[i] };
    }

    // TIMERS AND SERVICES //
    static void TimeCounts()
    {
        // Three timers in seconds: 28800 for the free spin, 7200 for the normal chest and 28800
        // for the epic chest. They read spin and chest, so Popups must have run.
        TimeCount timers = Root("TimeCountExtension").AddComponent<TimeCount>();
        timers.listTimeCount = new List<TimeCountItem>
        {
            Timer("FreeSpin", 8 * 3600, spin.NewFreeSpin),
            Timer("OpenNormalChest", 2 * 3600, chest.SetCanOpenNormalChest),
            Timer("OpenEpicChest", 8 * 3600, chest.SetCanOpenEpicChest),
        };
    }

    static TimeCountItem Timer(string name, int seconds, UnityAction call)
    {
        // Each timer completes once, with maxNumCountCompleted 1, and runs its callback through
        // onCountCompleted.
        TimeCountItem item = new TimeCountItem { name = name, maxCountValue = seconds, maxNumCountCompleted = 1, onCountCompleted = new UnityEvent() };
        item.onCountCompleted.AddPersistentListener(call);
        return item;
    }

    static void Services()
    {
        // The SUGame root holds both units as children and lists them admob first, then analytics.
        GameObject go = Root("SUGame");
        SUAdmob admob = Obj<SUAdmob>("SUAdmob", go.transform);
        SUAnalytics analytics = Obj<SUAnalytics>("SUAnalytics", go.transform);
        go.AddComponent<SUGame>().listUnit = new List<BaseSUUnit> { admob, analytics };
    }

    static void Background()
    {
        GameObject go = Root("Background");
        LoopBackgroundControl background = go.AddComponent<LoopBackgroundControl>();
        // Three tiles stacked 12.8 units apart, at y 0, 12.8 and 25.6, all starting on the first
        // of four 720 × 1280 sprites. The 12.8 spacing exceeds the camera's 12.4-unit view.
        background.loopType = BackgroundLoopType.VERTICAL;
        background.listBgSprites = List(4, i => SceneKit.Sprite(720, 1280));
        background.listBgImage = List(3, i =>
        {
            SpriteRenderer image = Obj<SpriteRenderer>("Bg" + i, go.transform);
            image.sprite = background.listBgSprites[0];
            image.transform.position = new Vector3(0f, i * 12.8f, 0f);
            return image;
        });
        // gameplay stores the background's GameObject, not its LoopBackgroundControl.
        gameplay.loopBackgroundControl = go;
    }
}
