/*
 * Wires the upgrade, shop, spin and chest controls and fills the shop's product lists. Prices come
 * from one five-step table: gold and crystal tiers use it index for index, the boosters use its
 * first step and the ten packs cycle through it. Each product list is built in the same order and
 * length as its group's item list. Spin and chest come from static fields set when Popups built
 * the spin-chest popup, so this must run after Popups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static SceneKit;
using PackItem = ShopPackControl.PackItemStruct;

/// <summary>
/// Ship upgrade, shop, spin wheel and chests: the button wiring, the products and the wheel layout.
/// </summary>
public static partial class MainScene
{
    static partial void ShopAndRewards()
    {
        MenuControl m = menu.GetComponent<MenuControl>();
        TopBarControl bar = topBar.GetComponent<TopBarControl>();
        Click("Upgrade", menu.transform, m.ShowUpgradeShipPopup);
        Click("Spin", menu.transform, m.ShowSpin);
        // ShowShop gets 0 here; the shop's own tab buttons below pass 0 to 3 to OPENTAB.
        Click("Shop", topBar.transform, () => bar.ShowShop(0));
        On(bar.bBack, bar.Back);
        PopupRewardControl reward = popups[PopupName.POPUP_REWARDED].GetComponent<PopupRewardControl>();
        Click("Ok", Board(reward), reward.Close);
        UpgradeShipButtons();
        ShopProducts();
        SpinAndChestButtons();
    }

    static void UpgradeShipButtons()
    {
        PopupUpgradeShip upgrade = popups[PopupName.POPUP_UPGRADE_SHIP].GetComponent<PopupUpgradeShip>();
        On(upgrade.bUpgradeLevelLimit, upgrade.UpgradeLevelMLimit);
        On(upgrade.bUpgradePower, upgrade.UpgradePower);
        On(upgrade.bUnlock, upgrade.Unlock);
        // Unlock goes under the locked group and both upgrade buttons under unlocked, so each
        // button shows and hides with its group. The false argument keeps the buttons' local
        // positions.
        upgrade.bUnlock.transform.SetParent(upgrade.locked.transform, false);
        upgrade.bUpgradePower.transform.SetParent(upgrade.unlocked.transform, false);
        upgrade.bUpgradeLevelLimit.transform.SetParent(upgrade.unlocked.transform, false);
        Click("Next", Board(upgrade), upgrade.NextId);
        Click("Back", Board(upgrade), upgrade.BackId);
    }

    // SHOP //
    static IAPProductModule Product(string id, float value, string price, ProductType type = ProductType.Consumable)
    {
        // Products are consumable unless the caller passes another type, as remove_ads and
        // double_gold do.
        return new IAPProductModule { productId = id, productValue = value, productDefaultPrice = price, productType = type };
    }

    /// <summary>
    /// Five price steps, cheapest first. The i % 5 in ShopProducts keeps the ten pack indexes
    /// inside this range.
    /// </summary>
    static readonly string[] prices = { "$0.99", "$2.99", "$4.99", "$9.99", "$19.99" };

    /// <summary>
    /// Ten packs, one per pack_i product. The ship entries carry num 0.
    /// </summary>
    static readonly PackItem[][] packs =
    {
        new[] { Pack(PackItemType.Ship8, 10), Pack(PackItemType.Crystal, 100) },
        new[] { Pack(PackItemType.Ship6, 10), Pack(PackItemType.Ship7, 10) },
        new[] { Pack(PackItemType.Ship7, 0), Pack(PackItemType.Ship6, 0), Pack(PackItemType.Coin, 50000) },
        new[] { Pack(PackItemType.Coin, 250000) },
        new[] { Pack(PackItemType.Ship3, 0) },
        new[] { Pack(PackItemType.ItemPower, 10), Pack(PackItemType.ItemHeart, 10), Pack(PackItemType.ItemShield, 10) },
        new[] { Pack(PackItemType.Ship4, 0), Pack(PackItemType.ItemSuperPower, 5) },
        new[] { Pack(PackItemType.ItemPower, 3), Pack(PackItemType.ItemHeart, 3), Pack(PackItemType.Coin, 20000) },
        new[] { Pack(PackItemType.ItemPower, 1), Pack(PackItemType.ItemSuperPower, 1), Pack(PackItemType.ItemMissile, 1), Pack(PackItemType.ItemShield, 1) },
        new[] { Pack(PackItemType.Ship5, 0) },
    };

    static PackItem Pack(PackItemType type, int num)
    {
        return new PackItem { type = type, num = num };
    }

    static void ShopProducts()
    {
        PopupShopControl shop = popups[PopupName.POPUP_SHOP].GetComponent<PopupShopControl>();
        ShopGoldControl gold = shop.goldGroup.GetComponent<ShopGoldControl>();
        ShopCrystalControl crystal = shop.crystalGroup.GetComponent<ShopCrystalControl>();
        ShopMiscControl misc = shop.miscGroup.GetComponent<ShopMiscControl>();
        ShopPackControl pack = shop.packGroup.GetComponent<ShopPackControl>();
        // Tier i pairs with prices[i]. For example, gold_10000 gives 10000 for prices[0], and
        // crystal_1400 gives 1400 for prices[4].
        int[] coins = { 10000, 35000, 80000, 180000, 400000 };
        int[] crystals = { 50, 170, 300, 650, 1400 };
        gold.listProduct = List(5, i => Product("gold_" + coins[i], coins[i], prices[i]));
        crystal.listProduct = List(5, i => Product("crystal_" + crystals[i], crystals[i], prices[i]));
        // Rows 0-4 are boosters of listMisc[i]; row 5 removes ads, row 6 doubles gold.
        misc.listMisc = List(7, i => i < 5 ? (ItemType)i : ItemType.IT_START_SHIP);
        // Both lists hold seven entries: indexes 0-4 are boosters named after ItemType i, each
        // worth 10 at the lowest price. The two non-consumables added below sit at 5 and 6, where
        // listMisc holds IT_START_SHIP twice.
        misc.listProduct = List(5, i => Product("booster_" + (ItemType)i, 10, prices[0]));
        misc.listProduct.Add(Product("remove_ads", 0, prices[2], ProductType.NonConsumable));
        misc.listProduct.Add(Product("double_gold", 0, prices[3], ProductType.NonConsumable));
        pack.listPack = List(packs.Length, i => new ShopPackControl.PackStruct { listItems = new List<PackItem>(packs[i]) });
        // Pack i costs prices[i % 5], so pack 5 wraps back to the first price and pack 9 costs the
        // last.
        pack.listProduct = List(packs.Length, i => Product("pack_" + i, 0, prices[i % 5]));
        // Each of the four groups' row templates gets a Buy button calling its BuyProduct.
        foreach (GridView grid in new[] { gold.gridView, crystal.gridView, misc.gridView, pack.gridView })
        {
            ShopItemBase row = grid.itemTemplate.GetComponent<ShopItemBase>();
            Click("Buy", row.transform, row.BuyProduct);
        }
        for (int i = 0; i < 4; i++)
        {
            // Copied per pass so each lambda opens its own index 0-3, one per tab image that Shop
            // made.
            int tab = i;
            On(shop.listButtonTabImage[i].gameObject.AddComponent<Button>(), () => shop.OPENTAB(tab));
        }
    }

    // SPIN AND CHESTS //
    static void SpinAndChestButtons()
    {
        // The wheel in canvas units: slot icons on a 150 rim around itemGroup, the arrow above it.
        SpinItem slot = spin.spinItemPrefap.GetComponent<SpinItem>();
        // The quantity text sits 30 units inside the icon's rim, and the arrow sits 40 units
        // outside it.
        slot.iItemIcon.transform.localPosition = new Vector3(0f, 150f, 0f);
        slot.tItemQuantity.transform.localPosition = new Vector3(0f, 120f, 0f);
        spin.iArrow.transform.localPosition = new Vector3(0f, 190f, 0f);
        // spin and chest were set in Popup for the spin-chest popup, so they are non-null only
        // after Popups.
        On(spin.bFree, spin.GetFreeSpin);
        On(spin.bBuy, spin.BuySpin);
        On(spin.bVideo, spin.WatchVideoGetMoreSpin);
        On(spin.bSpin, spin.StartSpin);
        On(chest.bNormalBuy, chest.BuyNormal);
        On(chest.bEpicBuy, chest.BuyEpic);
        On(chest.bOpenNormal, chest.OpenNormal);
        On(chest.bOpenEpic, chest.OpenEpic);
    }
}
