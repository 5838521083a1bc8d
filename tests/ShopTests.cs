/*
 * Exercises the upgrade popup, the shop, the spin wheel and the chests through their buttons,
 * checking saved coins, crystals, counts and timers after each tap. Open shows a popup and runs
 * 1.2 seconds before fetching the component, so the popup's content exists. Tap clicks and then
 * runs a short while so the click's effects land. RunOutTimer pushes a named timer to the end of
 * its cycle, and Held maps each prize type to its saved amount, letting spin results be compared
 * before and after.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using TimeCount = TimeCountExtension.TimeCountExtension;
using TimeCountItem = TimeCountExtension.TimeCountItem;

public class ShopTests : TestGame
{
    static DataSaveModule Save { get { return GameManager.dataSave; } }

    static T Open<T>(PopupName name, Action show) where T : Component
    {
        show();
        Engine.Run(1.2f, 0.05f);
        return Popup(name).transform.GetComponentInChildren<T>();
    }

    static void Tap(Button button, float seconds = 0.2f)
    {
        button.onClick.Invoke();
        Engine.Run(seconds, 0.05f);
    }

    /// <summary>Ends the timer's cycle within the next two ticks.</summary>
    static void RunOutTimer(string name)
    {
        TimeCountItem timer = TimeCount.GetTimeCountItem(name);
        timer.count = timer.maxCountValue;
        Engine.Run(2.1f, 0.05f);
    }

    [Fact]
    public void UpgradeSpendsCoinsAndIsRefusedWithoutThem()
    {
        Launch();
        // 2500 coins pay the first level-limit upgrade (2500 to 500) but not the following power
        // upgrade.
        Save.coin = new SafeInt(2500);
        PopupUpgradeShip popup = Open<PopupUpgradeShip>(PopupName.POPUP_UPGRADE_SHIP, MenuControl.instance.ShowUpgradeShipPopup);
        ShipSaveInfo ship = GameManager.GetShipSaveInfo(0, 0);

        Tap(popup.bUpgradeLevelLimit);
        Assert.Equal(10, ship.levelLimit.GetValue());
        Assert.Equal(500, Save.coin.GetValue());
        Assert.Equal("4000", popup.tUpgradeLevelLimitPrice.text);

        Tap(popup.bUpgradePower);
        Assert.Equal(10, ship.power.GetValue());
        Assert.Equal(500, Save.coin.GetValue());
        // The refused power upgrade leaves power at 10 and coins at 500 and shows the
        // not-enough-gold text.
        Assert.Equal(LanguageManager.GetText(LanguageKey.msg_not_enough_gold_1), popup.tUpgrade2.text);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void UpgradeAndUnlockWaitForTheLevelThenTakeCrystalsOrCoins()
    {
        Launch();
        Save.coin = new SafeInt(100000);
        Save.crystal = new SafeInt(1000);
        PopupUpgradeShip popup = Open<PopupUpgradeShip>(PopupName.POPUP_UPGRADE_SHIP, MenuControl.instance.ShowUpgradeShipPopup);
        // Ship 0's default skin has no unlock button.
        Assert.False(popup.bUnlock.gameObject.activeInHierarchy);
        Tap(popup.bUpgradeLevelLimit);
        // The second tap changes nothing: levelLimit stays 10 though 100000 coins remain.
        Tap(popup.bUpgradeLevelLimit);
        Assert.Equal(10, GameManager.GetShipSaveInfo(0, 0).levelLimit.GetValue());

        Tap(popup.listShipSmallButton[3]);
        Assert.Equal("Thunder Blade", popup.tShipName.text);
        // Ship 3 shows no power upgrade, and its unlock is refused until levelMax is raised to 30.
        Assert.False(popup.bUpgradePower.gameObject.activeInHierarchy);
        Tap(popup.bUnlock);
        Assert.Equal(0, GameManager.GetShipSaveInfo(3, 0).isUnlocked.GetValue());

        Save.levelMax = new SafeInt(30);
        Tap(popup.bUnlock);
        Assert.Equal(1, GameManager.GetShipSaveInfo(3, 0).isUnlocked.GetValue());
        // Ship 3 costs 22000 coins (100000 to 78000) and shows its unlocked marker.
        Assert.Equal(78000, Save.coin.GetValue());
        Assert.True(popup.unlocked.activeSelf);

        // Three NextId calls go from ship 3 to ship 6, whose unlock costs 150 crystals (1000 to
        // 850) and no coins.
        popup.NextId();
        popup.NextId();
        popup.NextId();
        Assert.Equal("Pirate King", popup.tShipName.text);
        Tap(popup.bUnlock);
        Assert.Equal(1, GameManager.GetShipSaveInfo(6, 0).isUnlocked.GetValue());
        Assert.Equal(850, Save.crystal.GetValue());
        Assert.Equal(78000, Save.coin.GetValue());
        // Other skins: coins unlock the chosen skin, and ships 0-2 have no level to wait for.
        popup.currentShipSkin = 2;
        Tap(popup.listShipSmallButton[3]);
        Tap(popup.bUnlock);
        Assert.Equal(1, GameManager.GetShipSaveInfo(3, 2).isUnlocked.GetValue());
        Assert.Equal(58000, Save.coin.GetValue());
        // Ship 0's skin 2 shows its unlock at once; after it, bBack closes the popup within a
        // second.
        Tap(popup.listShipSmallButton[0]);
        Assert.True(popup.bUnlock.gameObject.activeInHierarchy);
        Tap(popup.bUnlock);
        Tap(TopBarControl.instance.bBack, 1f);
        Assert.False(Open(PopupName.POPUP_UPGRADE_SHIP));
        Assert.Equal(0, Engine.exceptionCount);
    }

    static PopupShopControl OpenShop()
    {
        return Open<PopupShopControl>(PopupName.POPUP_SHOP, () => TopBarControl.instance.ShowShop(0));
    }

    static Button Buy(Component row)
    {
        return row.GetComponentInChildren<Button>();
    }

    [Fact]
    public void ShopPurchaseGrantsOnlyWhatTheStoreDelivers()
    {
        Launch();
        PopupShopControl shop = OpenShop();
        Assert.True(PopupShopControl.canBuy);
        // Until deliverPurchasesForTests is set a tap on row 1 grants nothing; afterwards the same
        // tap pays 35000 coins and opens the rewarded popup.
        ShopGoldItem row = shop.goldGroup.GetComponentsInChildren<ShopGoldItem>()[1];

        Tap(Buy(row));
        Assert.Equal(0, Save.coin.GetValue());

        UnityPurchasing.deliverPurchasesForTests = true;
        Tap(Buy(row));
        Assert.Equal(35000, Save.coin.GetValue());
        Assert.Contains(PopupName.POPUP_REWARDED, Game.OpenPopups());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void DeliveredOneTimeItemsAndPacksGrantWhatTheySay()
    {
        Launch();
        UnityPurchasing.deliverPurchasesForTests = true;
        PopupShopControl shop = OpenShop();
        Tap(shop.listButtonTabImage[(int)ShopTab.MISC].GetComponent<Button>());
        // The misc row with id 5 removes ads and adds 2000 coins; its row is then destroyed, which
        // Unity's overloaded equality reports as null.
        ShopMiscItem removeAds = shop.miscGroup.GetComponentsInChildren<ShopMiscItem>().First(r => r.id == 5);
        Tap(Buy(removeAds));
        Assert.True(Save.isRemoveAds);
        Assert.Equal(2000, Save.coin.GetValue());
        Assert.True(removeAds == null);

        Tap(shop.listButtonTabImage[(int)ShopTab.PACK].GetComponent<Button>());
        // Switching to the pack tab hides the misc group.
        Assert.False(shop.miscGroup.activeSelf);
        ShopPackItem[] packs = shop.packGroup.GetComponentsInChildren<ShopPackItem>();
        // Packs 4 and 5 together unlock ship 3 and give 10 each of items 2 and 4.
        Tap(Buy(packs[4]));
        Tap(Buy(packs[5]));
        Assert.Equal(1, GameManager.GetShipSaveInfo(3, 0).isUnlocked.GetValue());
        Assert.Equal(10, Save.listItemSaveInfo[2].number.GetValue());
        Assert.Equal(10, Save.listItemSaveInfo[4].number.GetValue());
        Assert.Equal(0, Engine.exceptionCount);
    }

    static SpinControl OpenSpin()
    {
        return Open<SpinControl>(PopupName.POPUP_SPIN_CHEST, MenuControl.instance.ShowSpin);
    }

    static int Held(PackItemType type)
    {
        switch (type)
        {
            case PackItemType.Coin: return Save.coin.GetValue();
            case PackItemType.Crystal: return Save.crystal.GetValue();
            case PackItemType.ChestNormal: return Save.chestNormalCount.GetValue();
            case PackItemType.ChestEpic: return Save.chestEpicCount.GetValue();
            case PackItemType.ItemPower: return Save.listItemSaveInfo[0].number.GetValue();
            case PackItemType.ItemSuperPower: return Save.listItemSaveInfo[1].number.GetValue();
            case PackItemType.ItemHeart: return Save.listItemSaveInfo[2].number.GetValue();
            case PackItemType.ItemMissile: return Save.listItemSaveInfo[3].number.GetValue();
            default: return Save.listItemSaveInfo[4].number.GetValue();
        }
    }

    [Fact]
    public void SpinGrantsThePrizeUnderTheArrowAndUsesOneSpin()
    {
        Launch();
        SpinControl spin = OpenSpin();
        SpinItem[] slots = spin.itemGroup.GetComponentsInChildren<SpinItem>();
        Assert.Equal(14, slots.Length);
        // Records each slot's held amount so only the winning slot's gain is checked.
        int[] before = slots.Select(s => Held(s.item.type)).ToArray();

        Tap(spin.bSpin);
        // A new save holds one spin, so spinCount drops to 0 as soon as the wheel starts.
        Assert.Equal(0, Save.spinCount.GetValue());
        Engine.Run(5.5f, 0.05f);
        Vector3 arrow = spin.iArrow.transform.position;
        // After 5.5 seconds the wheel has stopped; the slot whose icon lies nearest the arrow is
        // the prize, its quantity is added and shown first in the reward popup.
        int won = Array.IndexOf(slots, slots.OrderBy(s => Vector3.Distance(s.iItemIcon.transform.position, arrow)).First());
        Assert.Equal(before[won] + slots[won].item.quantity, Held(slots[won].item.type));
        Assert.Equal(slots[won].item.quantity.ToString(), PopupRewardControl.instance.listRewardText[0].text);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void SpinsComeFromTheFreeTurnCoinsAVideoAndTheTimer()
    {
        Launch();
        Save.coin = new SafeInt(2500);
        SpinControl spin = OpenSpin();
        // Two taps give spinCount 2 and spend the free turn, which then shows an 8-hour wait.
        Tap(spin.bFree);
        Tap(spin.bFree);
        Assert.Equal(2, Save.spinCount.GetValue());
        Assert.Equal(0, Save.haveFreeSpin.GetValue());
        Assert.Equal("08:00:00", spin.tNextTurnCount.text);

        // 2500 coins buy one spin and leave 0, so the second buy tap adds nothing.
        Tap(spin.bBuy);
        Tap(spin.bBuy);
        Assert.Equal(3, Save.spinCount.GetValue());
        Assert.Equal(0, Save.coin.GetValue());

        Tap(spin.bVideo, 1f);
        Assert.Equal(4, Save.spinCount.GetValue());
        // A tap while the wheel still turns starts no second spin.
        Tap(spin.bSpin);
        Tap(spin.bSpin);
        // After a video adds a fourth spin, two quick taps use only one.
        Assert.Equal(3, Save.spinCount.GetValue());

        // Running out the FreeSpin timer makes a free turn available again.
        RunOutTimer("FreeSpin");
        Assert.Equal(1, Save.haveFreeSpin.GetValue());
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void ChestIsBoughtForCrystalsAndOpensOnlyAfterItsCooldown()
    {
        Launch();
        Save.crystal = new SafeInt(10);
        ChestGroupControl chest = OpenSpin().transform.parent.GetComponentInChildren<ChestGroupControl>();
        // 10 crystals buy one normal chest; the second tap is refused.
        Tap(chest.bNormalBuy);
        Tap(chest.bNormalBuy);
        Assert.Equal(1, Save.chestNormalCount.GetValue());
        Assert.Equal(0, Save.crystal.GetValue());

        // Before the cooldown ends, opening leaves the chest count at 1.
        Tap(chest.bOpenNormal);
        Assert.Equal(1, Save.chestNormalCount.GetValue());
        RunOutTimer("OpenNormalChest");
        Assert.True(Save.canOpenNormalChest);

        Tap(chest.bOpenNormal);
        PopupRewardControl reward = PopupRewardControl.instance;
        Assert.Equal(3, reward.itemCount);
        // The opened chest is used up, so the remaining count equals the normal-chest icons among
        // the three rewards; opening then starts a new cooldown.
        Assert.Equal(reward.listRewardIcon.Take(3).Count(i => i.sprite == GameDefine.instance.sprChestNormal), Save.chestNormalCount.GetValue());
        Assert.False(Save.canOpenNormalChest);
        Assert.True(chest.iBgTimeCountNormal.gameObject.activeSelf);
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void TimeTheGameWasClosedEndsTheCooldownOnTheNextStart()
    {
        Launch();
        Engine.Quit();
        // Each timer's saved JSON gets a lastTime three hours earlier, as if the game had been
        // closed that long.
        foreach (string name in new[] { "OpenNormalChest", "OpenEpicChest" })
        {
            TimeCountItem saved = JsonUtility.FromJson<TimeCountItem>(PlayerPrefs.GetString(name, ""));
            saved.lastTime = DateTime.Now.AddHours(-3).Ticks;
            PlayerPrefs.SetString(name, JsonUtility.ToJson(saved));
        }
        PlayerPrefs.Save();

        // On the next start the normal chest's cooldown is over but the epic's is not, and the
        // normal timer's count lies between 3600 and 3603.
        Launch(1f);
        Assert.True(Save.canOpenNormalChest);
        Assert.False(Save.canOpenEpicChest);
        Assert.InRange(TimeCount.GetTimeCountItem("OpenNormalChest").count, 3600, 3603);
        Assert.Equal(0, Engine.exceptionCount);
    }
}
