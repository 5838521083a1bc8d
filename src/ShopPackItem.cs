/*
 * Shows one purchasable bundle in the shop and, once a purchase succeeds, adds each of the
 * bundle's entries to the saved game data. Start registers this component as productModule's cpn
 * and then fills the UI. OnEnable refreshes the UI again only after Start has finished. Init fills
 * one icon slot per bundle entry, hides the spare slots, shifts the item strip for small bundles,
 * and shows either the price or a loading label. PurchaseSucceeded and Init both get their icons
 * from PackItemTypeToSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ShopPackItem : ShopItemBase {

	public ShopPackControl.PackStruct pack;

	public List<Image> listItemIcon;
	public List<Text> listItemValue;

	public Text tName;
	public Text tInfo;
	public Text tBuy;
	public Text tPrice;
	public RectTransform itemsRect;
	/// <summary>
	/// Stored once in Awake so that each Init offsets from the layout's original position and
	/// repeated calls do not add up.
	/// </summary>
	Vector2 startItemsRectPos;

	public LanguageKey title;
	public LanguageKey info;
	
	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, so this flag keeps Init from
	/// running twice then.
	/// </summary>
	bool initialized;

	void Awake()
	{
		startItemsRectPos = itemsRect.anchoredPosition;
	}
	

	// Use this for initialization
	void Start () {
		productModule.cpn = this;
		Init();
		initialized = true;
	}
	
	void OnEnable()
	{
		if (initialized) {
			Init();
		}
	}
	
	/// <summary>
	/// Works through every entry of the pack, adds its num to the matching SafeInt counter in
	/// GameManager.dataSave, and plays a reward effect from this item's position.
	/// </summary>
	public void PurchaseSucceeded()
	{
		for (int i = 0; i < pack.listItems.Count; i++)
		{
			int num = pack.listItems[i].num;
			switch (pack.listItems[i].type)
			{
			case PackItemType.ChestNormal:
				GameManager.dataSave.chestNormalCount += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ChestEpic:
				GameManager.dataSave.chestEpicCount += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.Coin:
				GameManager.dataSave.coin += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.Crystal:
				GameManager.dataSave.crystal += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ItemPower:
				GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_POWER].number += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ItemSuperPower:
				GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_SUPER_POWER].number += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ItemHeart:
				GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_HEART].number += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ItemMissile:
				GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_MISSILE].number += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.ItemShield:
				GameManager.dataSave.listItemSaveInfo[(int)ItemType.IT_SHIELD].number += new SafeInt(pack.listItems[i].num);
				break;
			case PackItemType.Ship0:
			case PackItemType.Ship1:
			case PackItemType.Ship2:
			case PackItemType.Ship3:
			case PackItemType.Ship4:
			case PackItemType.Ship5:
			case PackItemType.Ship6:
			case PackItemType.Ship7:
			case PackItemType.Ship8:
			case PackItemType.Ship9:
                // For a ship entry, num 0 unlocks the ship. Any other num only adds to that ship's
                // itemCount and does not unlock it.
                if (num == 0)
                {
                    // The ship index is the enum value minus Ship0's, so Ship0..Ship9 must stay in
                    // order.
                    GameManager.GetShipSaveInfo((int)pack.listItems[i].type - (int)PackItemType.Ship0, 0).isUnlocked = new SafeInt(1);
                }
                else
                {
                    GameManager.GetShipSaveInfo((int)pack.listItems[i].type - (int)PackItemType.Ship0, 0).itemCount += new SafeInt(num);
                }
				break;
			default:
				break;
			}
			// The first argument is capped at 5 while the full amount is passed last: num 3 gives
			// 3, and num 1000 gives 5.
			GameManager.CreateRewardEffect((num <= 5) ? num : 5, base.transform.position, ShopPackItem.PackItemTypeToSprite(pack.listItems[i].type), num);
		}
	}
	
	public override void Init ()
	{
		Debug.Log("ffffff" + pack.listItems.Count);
		for (int i = 0; i < listItemIcon.Count; i++)
		{
			if (i < pack.listItems.Count)
			{
				listItemIcon[i].gameObject.SetActive(true);
				listItemIcon[i].sprite = ShopPackItem.PackItemTypeToSprite(pack.listItems[i].type);
				GameManager.SetNativeSize(listItemIcon[i]);
				int num = pack.listItems[i].num;
				// Values above 1000 are shortened with integer division: 2500 becomes "2k" and
				// 1999 becomes "1k". Exactly 1000 is shown in full, and num 0 leaves the label
				// empty.
				int shortValue = (num <= 1000) ? num : (num / 1000);
				if (num > 1000)
				{
					listItemValue[i].text = shortValue.ToString() + "k";
				}
                else if (pack.listItems[i].type == PackItemType.Coin)
                {
                    listItemValue[i].text = (pack.listItems[i].num > 0) ? ("+" + pack.listItems[i].num.ToString()) : string.Empty;
                }
				else
				{
					listItemValue[i].text = (pack.listItems[i].num > 0) ? ("X" + pack.listItems[i].num.ToString()) : string.Empty;
				}
			}
			else
			{
				listItemIcon[i].gameObject.SetActive(false);
			}
		}

        // Smaller packs are pushed right by 50 for each missing entry and down by 50: two items
        // give (+50, -50) and three give (0, -50). With more than three, the position is left as
        // it is.
        if (pack.listItems.Count <= 3)
        {
            itemsRect.anchoredPosition = startItemsRectPos + new Vector2((3 - pack.listItems.Count) * 50f, -50);
        }

		tBuy.text = LanguageManager.GetText(LanguageKey.btn_buy);
		// Until PopupShopControl.canBuy is true, the price label shows the loading text instead of
		// productModule's default price.
		if(PopupShopControl.canBuy){
            tPrice.text = productModule.productDefaultPrice.ToString();
        } else {
            tPrice.text = LanguageManager.GetText(LanguageKey.title_loading);
        }
		tInfo.text = LanguageManager.GetText(info);
		tName.text = LanguageManager.GetText(title);
	}
	
	/// <summary>
	/// Ship types use the first skin sprite of the listShipInfo entry at the same index, so
	/// listShipInfo needs at least ten entries. Any type not listed falls back to the coin sprite.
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
}
