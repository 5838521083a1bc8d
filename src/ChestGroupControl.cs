/*
 * Drives the chest shop panel: buying normal and epic chests with crystals, opening them for
 * random rewards, and showing each chest's cooldown. Every action that changes saved data calls
 * Init to redraw quantities, prices and the gray state of the four buttons, then saves. Opening a
 * chest clears its can-open flag and restarts its named time count. The flag is set again through
 * SetCanOpenNormalChest or SetCanOpenEpicChest. Update reads the two time-count items fetched in
 * Start and rewrites the countdown text only when the remaining value changes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChestGroupControl : MonoBehaviour
{
    public Text tNormalQuantity;
    public Text tEpicQuantity;
    public Text tNormalPercentDrop;
    public Text tEpicPercentDrop;
    public Text tNormalPrice;
    public Text tEpicPrice;

    public Text tPiece;

    public Button bNormalBuy;
    public Button bEpicBuy;

    public Button bOpenNormal;
    public Button bOpenEpic;
    /// <summary>
    /// Time-count items looked up by name in Start. Update reads their progress, and the open
    /// methods reset them by name.
    /// </summary>
    TimeCountExtension.TimeCountItem openNormalChestCount;
    TimeCountExtension.TimeCountItem openEpicChestCount;

    public Image iBgTimeCountNormal;
    public Image iBgTimeCountEpic;

    public Text tTimeCountNormal;
    public Text tTimeCountEpic;

    [Space(20)]
    public Text tNormalChestName;
    [Space(20)]
    public Text tEpicChestName;
    [Space(20)]
    public Text tNormalOpen;
    [Space(20)]
    public Text tEpicOpen;
    [Space(20)]
    public Text tPieceOpenLegendaryShip;

    /// <summary>
    /// Last remaining value written to each countdown label, so Update rebuilds the string only
    /// when the value changes.
    /// </summary>
    int lastNormalChestCountNeed = 0;
    int lastEpicChestCountNeed = 0;

    /// <summary>
    /// Crystal cost of one chest. Init displays and checks the same values that BuyNormal and
    /// BuyEpic charge.
    /// </summary>
    int normalPrice =10;
    int epicPrice = 25;

    /// <summary>
    /// Fills the fixed localized labels. It runs from OnEnable after Init, so the text follows the
    /// current language each time the panel is enabled.
    /// </summary>
    void InitText()
    {
        tNormalChestName.text = LanguageManager.GetText(LanguageKey.txt_normal_chest);
        tEpicChestName.text = LanguageManager.GetText(LanguageKey.txt_epic_chest);
        tNormalOpen.text = LanguageManager.GetText(LanguageKey.btn_open);
        tEpicOpen.text = LanguageManager.GetText(LanguageKey.btn_open);
        tPieceOpenLegendaryShip.text = LanguageManager.GetText(LanguageKey.txt_piece_for_unlock);
    }

    void Awake()
    {
        // Prepares each button image for grayscale so Init can later toggle it with SetGrayScale.
        GrayScaleExtension.InitGrayScale(bNormalBuy.image);
        GrayScaleExtension.InitGrayScale(bEpicBuy.image);
        GrayScaleExtension.InitGrayScale(bOpenEpic.image);
        GrayScaleExtension.InitGrayScale(bOpenNormal.image);
    }


    /// <summary>
    /// Update dereferences these two items, so it relies on this lookup; Unity runs Start before
    /// the first Update.
    /// </summary>
    void Start()
    {
        openNormalChestCount = TimeCountExtension.TimeCountExtension.GetTimeCountItem("OpenNormalChest");
        openEpicChestCount = TimeCountExtension.TimeCountExtension.GetTimeCountItem("OpenEpicChest");
    }

    private void OnEnable()
    {
        Init();

        InitText();
    }

    /// <summary>
    /// Shows the time left as hh:mm:ss while a chest's count has no completed runs.
    /// </summary>
    private void Update()
    {
        if (openNormalChestCount.numCountCompleted == 0)
        {
            // Remaining value is the max minus the current count. For example, 3725 left gives
            // 3725/3600 = 1 hour, 3725%3600/60 = 2 minutes and 3725%60 = 5 seconds, shown as
            // 01:02:05.
            int count = openNormalChestCount.maxCountValue - openNormalChestCount.count;
            if (count != lastNormalChestCountNeed)
            {
                lastNormalChestCountNeed = count;
                tTimeCountNormal.text = (count / 3600).ToString("00") + ":" + (count % 3600 / 60).ToString("00") + ":" + (count % 60).ToString("00");
            }
        }

        if (openEpicChestCount.numCountCompleted == 0)
        {
            int count = openEpicChestCount.maxCountValue - openEpicChestCount.count;
            if (count != lastEpicChestCountNeed)
            {
                lastEpicChestCountNeed = count;
                tTimeCountEpic.text = (count / 3600).ToString("00") + ":" + (count % 3600 / 60).ToString("00") + ":" + (count % 60).ToString("00");
            }
        }
    }

    /// <summary>
    /// Re-enables opening a normal chest and refreshes the panel. It saves only when the game state
    /// is not MainMenu.
    /// </summary>
    public void SetCanOpenNormalChest()
    {
        GameManager.dataSave.canOpenNormalChest = true;
        Init();

        if (GameManager.gameState != GameState.MainMenu)
        {
            GameManager.SaveData();
        }
    }

    /// <summary>
    /// Same as SetCanOpenNormalChest, for the epic chest.
    /// </summary>
    public void SetCanOpenEpicChest()
    {
        GameManager.dataSave.canOpenEpicChest = true;
        Init();

        if (GameManager.gameState != GameState.MainMenu)
        {
            GameManager.SaveData();
        }
    }

    /// <summary>
    /// Redraws every value that depends on saved data, then refreshes the menu notifications when a
    /// MenuControl instance exists.
    /// </summary>
    void Init()
    {
        tNormalQuantity.text = LanguageManager.GetText(LanguageKey.txt_quantity) + " " + GameManager.dataSave.chestNormalCount.ToString();
        tEpicQuantity.text = LanguageManager.GetText(LanguageKey.txt_quantity) + " " + GameManager.dataSave.chestEpicCount.ToString();
        // Drop rates are fixed strings put into the localized message's {0} placeholder: 20 for
        // normal, 40 for epic.
        tNormalPercentDrop.text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}", "20");
        tEpicPercentDrop.text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}", "40");

        tNormalPrice.text = normalPrice.ToString();
        tEpicPrice.text = epicPrice.ToString();
        
        // kiem tra co du tien de mua chest ko
        GrayScaleExtension.SetGrayScale(bNormalBuy.image, GameManager.dataSave.crystal.GetValue() >= normalPrice ? false : true);
        GrayScaleExtension.SetGrayScale(bEpicBuy.image, GameManager.dataSave.crystal.GetValue() >= epicPrice ? false : true);

        // kiem tra co du chest de mo hoac phai qua thoi gian cool down de mo
        GrayScaleExtension.SetGrayScale(bOpenNormal.image, GameManager.dataSave.chestNormalCount.GetValue() > 0 && GameManager.dataSave.canOpenNormalChest == true ? false : true);
        GrayScaleExtension.SetGrayScale(bOpenEpic.image, GameManager.dataSave.chestEpicCount.GetValue() > 0 && GameManager.dataSave.canOpenEpicChest == true ? false : true);

        // The countdown background is visible exactly while the can-open flag is false.
        iBgTimeCountNormal.gameObject.SetActive(!GameManager.dataSave.canOpenNormalChest);
        iBgTimeCountEpic.gameObject.SetActive(!GameManager.dataSave.canOpenEpicChest);

        if (MenuControl.instance != null)
        {
            MenuControl.instance.InitUINotify();
        }
    }
    /// <summary>
    /// Spends normalPrice crystals for one normal chest and plays a reward effect at the buy
    /// button, then redraws and saves. With too few crystals nothing happens.
    /// </summary>
    public void BuyNormal()
    {
        // Holding exactly the price is enough.
        if (GameManager.dataSave.crystal.GetValue() >= normalPrice)
        {
            GameManager.dataSave.crystal -= normalPrice;
            GameManager.dataSave.chestNormalCount += 1;

            GameManager.CreateRewardEffect(1, bNormalBuy.transform.position, GameDefine.instance.sprChestNormal, 1, false);

            Init();
            GameManager.SaveData();
        }
    }

    /// <summary>
    /// Epic counterpart of BuyNormal, charging epicPrice.
    /// </summary>
    public void BuyEpic()
    {
        if (GameManager.dataSave.crystal.GetValue() >= epicPrice)
        {
            GameManager.dataSave.crystal -= epicPrice;
            GameManager.dataSave.chestEpicCount += 1;

            GameManager.CreateRewardEffect(1, bEpicBuy.transform.position, GameDefine.instance.sprChestEpic, 1, false);

            Init();
            GameManager.SaveData();
        }
    }

    /// <summary>
    /// Grants rewardCount random rewards, each a uniform pick over all PackItemType values.
    /// </summary>
    void GetRewardWhenOpen(int rewardCount)
    {
        // Each pick draws an index over every defined PackItemType value.
        var items = System.Enum.GetValues(typeof(PackItemType));
        int type;
        int quantity;

        for (int i = 0; i < rewardCount; i++)
        {
            type = (int)items.GetValue(Random.Range(0, items.Length));
            // Picks of Ship9 or Ship10 become Ship4, so Ship4 takes their share of the draws and
            // those two ships never come from a chest.
            if (type == (int)PackItemType.Ship9 || type == (int)PackItemType.Ship10)
            {
                type = (int)PackItemType.Ship4;
            }

            if (type == (int)PackItemType.Coin)
            {
                // int Random.Range excludes the upper bound, so coin is 100 to 499 and other items
                // 1 to 4.
                quantity = Random.Range(100, 500);
            }
            else if (type == (int)PackItemType.ChestNormal || type == (int)PackItemType.ChestEpic)
            {
                // Chest rewards always come as a single chest.
                quantity = 1;
            }
            else
            {
                quantity = Random.Range(1, 5);
            }

            // The reward is stored first, then its effect is shown from this object's position
            // with the rolled quantity.
            GameManager.UpdateSaveItem((PackItemType)type, quantity);

            GameManager.CreateRewardEffect(0, this.transform.position, GameManager.PackItemTypeToSprite((PackItemType)type), quantity, true);
        }
    }

    /// <summary>
    /// Opens one normal chest only when one is held and the can-open flag allows it, granting three
    /// rewards.
    /// </summary>
    public void OpenNormal()
    {
        if (GameManager.dataSave.chestNormalCount.GetValue() > 0 && GameManager.dataSave.canOpenNormalChest)
        {
            GameManager.dataSave.chestNormalCount -= 1;
            // The flag is cleared and the timer restarted before Init, so the redraw grays the
            // open button and shows the countdown.
            GameManager.dataSave.canOpenNormalChest = false;
            TimeCountExtension.TimeCountExtension.instance.ResetTimeCount(openNormalChestCount.name);

            GetRewardWhenOpen(3);
            Init();
            GameManager.SaveData();
        }
    }

    /// <summary>
    /// Epic counterpart of OpenNormal, granting five rewards.
    /// </summary>
    public void OpenEpic()
    {
        if (GameManager.dataSave.chestEpicCount.GetValue() > 0 && GameManager.dataSave.canOpenEpicChest)
        {
            GameManager.dataSave.chestEpicCount -= 1;
            GameManager.dataSave.canOpenEpicChest = false;
            TimeCountExtension.TimeCountExtension.instance.ResetTimeCount(openEpicChestCount.name);

            GetRewardWhenOpen(5);
            Init();
            GameManager.SaveData();
        }
    }
}
