/*
 * One misc shop entry whose behaviour depends on the id its group gives it. Ids 0 to 4 sell a
 * quantity of an item type, id 5 removes ads and grants 2000 coins, and id 6 doubles gold. Init
 * fills the icon and labels for the id. PurchaseSucceeded applies the purchase, removes one-time
 * entries from the grid and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopMiscItem : ShopItemBase
{
    public Text tProductValue;
    public Text tInfo;
    public Text tName;
    public Text tBuy;
    public Text tPrice;
    public Image iItemIcon;
    public ItemType itemType;
    public int id;

    void Start()
    {
        productModule.cpn = this;
        Init();
    }

    public void PurchaseSucceeded()
    {
        if (id <= 4)
        {
            int itemValue = (int)productModule.productValue;
            // Adds to the saved count at the item type's index in listItemSaveInfo.
            GameManager.dataSave.listItemSaveInfo[(int)itemType].number += new SafeInt(itemValue);
            // The effect count is capped at 5: buying 3 plays 3 effects, buying 10 plays 5, while
            // the full amount is still passed along.
            GameManager.CreateRewardEffect(((itemValue >= 5) ? 5 : itemValue), transform.position, GameDefine.instance.listItemsSpr[(int)itemType], itemValue);
        }
        else
        {
            if (id == 5)
            {
				GameManager.dataSave.isRemoveAds = true;
				// The entry removes itself so it cannot be bought again; ShopMiscControl also
				// skips it on later builds through the saved flag.
				ShopMiscControl.instance.gridView.RemoveContent(gameObject);
				GameManager.CreateRewardEffect(5, transform.position, GameDefine.instance.sprCoin, 2000, false);
				// Matches the +2000 that Init shows for this id.
				GameManager.dataSave.coin += new SafeInt(2000);
				GameManager.ShowNotify(LanguageKey.msg_remove_ads_forever, LanguageManager.GetText(LanguageKey.txt_success));
            }
			if (id == 6) {
				GameManager.dataSave.isDoubleGoldForever = true;
				ShopMiscControl.instance.gridView.RemoveContent(gameObject);
				GameManager.ShowNotify(LanguageKey.msg_double_gold, LanguageManager.GetText(LanguageKey.txt_success));
			}
        }
		GameManager.SaveData ();
    }

    void OnEnable ()
    {
        if (productModule != null)
        {
            Init();
        }
    }

    public override void Init()
    {
        if (id <= 4)
        {
            iItemIcon.sprite = GameDefine.instance.listItemsSpr[(int)itemType];
            iItemIcon.SetNativeSize();

            // Scales the icon to 60 wide, keeping its aspect: a native 120x80 gives ratio 1.5 and
            // size 60x40.
            float ratio = iItemIcon.rectTransform.sizeDelta.x / iItemIcon.rectTransform.sizeDelta.y;

            iItemIcon.rectTransform.sizeDelta = new Vector2(60f, 60f / ratio);


            tProductValue.text="X"+productModule.productValue.ToString();
            string content = LanguageManager.GetText(LanguageKey.msg_add_booster1);
            content = content.Replace("{0}", productModule.productValue.ToString());
            // The display name is the item type's name with IT_ removed; it fills {1} of the
            // description, with the amount in {0}.
            string boosterName = itemType.ToString().Replace("IT_", string.Empty);
            content = content.Replace("{1}", boosterName);
            tName.text=boosterName;
            tInfo.text=content;
            tBuy.text=LanguageManager.GetText(LanguageKey.btn_buy);
			if (PopupShopControl.canBuy == true) {
				tPrice.text=productModule.productDefaultPrice;
			} else {
				tPrice.text = LanguageManager.GetText(LanguageKey.title_loading);
			}
        }
        else if (id == 5)
        {
            iItemIcon.sprite = GameDefine.instance.removeAdsIcon;
            GameManager.SetNativeSize(iItemIcon, 60f);
            string title = LanguageManager.GetText(LanguageKey.btn_remove_ads);
            string content = LanguageManager.GetText(LanguageKey.msg_remove_ads_forever);


            tProductValue.text = "+2000";
            tName.text = title;
            tInfo.text = content;
            tBuy.text = LanguageManager.GetText(LanguageKey.btn_buy);
            // Ids 5 and 6 show the stored price whatever canBuy is, unlike the item entries.
            tPrice.text = productModule.productDefaultPrice;
        }
		else if (id == 6)
		{
			iItemIcon.sprite = GameDefine.instance.sprCoin;
			GameManager.SetNativeSize(iItemIcon, 60f);
			string title = LanguageManager.GetText(LanguageKey.btn_double_gold);
			string content = LanguageManager.GetText(LanguageKey.msg_double_gold);
			tProductValue.text = "x2";
			tName.text = title;
			tInfo.text = content;
			tBuy.text = LanguageManager.GetText(LanguageKey.btn_buy);
			tPrice.text = productModule.productDefaultPrice;
		}
    }
}
