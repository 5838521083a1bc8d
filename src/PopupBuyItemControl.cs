/*
 * Runs the buy-item popup. SetItem fills the localized texts, price label and icon, and records
 * which item or ship skin is offered; Buy spends coins and adds one unit to the save data. The
 * static instance is set in Awake and used by ItemModule and other popups.
 */
using UnityEngine.UI;
using UnityEngine;

public class PopupBuyItemControl : MonoBehaviour
{
    public static PopupBuyItemControl instance;
    public Image iItemIcon;
    public Text tBuy;
    public Text tNo;
    public Text tYes;

    int _price;
    public int price
    {
        get
        {
            return _price;
        }
        set
        {
            _price = value;
            // The price is wrapped in rich-text colour markup.
            tPrice.text = LanguageManager.GetText(LanguageKey.popup_with) + " <Color=#FCEA72>" + value + "</Color>";
        }
    }

    ItemType type;
    public Text tPrice;

    int shipId;
    int shipSkin;

    public void SetItem(ItemType _item, int _price = 10, int _shipId = 0, int _shipSkin = 0)
    {
        // init text
        tBuy.text = LanguageManager.GetText(LanguageKey.popup_buy);
        tNo.text = LanguageManager.GetText(LanguageKey.btn_no);
        tYes.text = LanguageManager.GetText(LanguageKey.btn_yes);
        shipId = _shipId;
        shipSkin = _shipSkin;
        type = _item;
        price = _price;
        if (_item != ItemType.IT_START_SHIP)
        {
            iItemIcon.sprite = GameDefine.instance.listItemsSpr[(int)_item];
        }
        else
        {
            iItemIcon.sprite = GameDefine.instance.listShipInfo[shipId].listSkinSprites[shipSkin];
        }
        iItemIcon.SetNativeSize();
        // Keeps the aspect ratio at a fixed width of 60: a 120×80 native icon has ratio 1.5 and
        // becomes 60×40.
        float ratio = iItemIcon.rectTransform.sizeDelta.x / iItemIcon.rectTransform.sizeDelta.y;
        iItemIcon.rectTransform.sizeDelta = new Vector2(60, 60 / ratio);
    }

    void Awake()
    {
        instance = this;
    }

    public void Buy()
    {
        // Coins equal to the price are enough; 10 coins buys a 10-coin item and leaves 0.
        if (GameManager.dataSave.coin.GetValue() >= price)
        {
            GameManager.dataSave.coin = new SafeInt(GameManager.dataSave.coin.GetValue() - price);
            if (type != ItemType.IT_START_SHIP)
            {
                GameManager.dataSave.listItemSaveInfo[(int)type].number++;
                // Refreshes the level popup's slots so the new count shows.
                PopupLevel.instance.InitListItems();
            }
            else
            {
                GameManager.GetShipSaveInfo(shipId,shipSkin).itemCount++;
                PopupSelectStartShipControl.instance.Init();
            }
            GameManager.SaveData();
            PopupManager.instance.HidePopup(PopupName.POPUP_BUY_ITEM);
        }
        else
        {
            // On failure the popup stays open.
            GameManager.ShowNotify(LanguageKey.msg_not_enough_gold, "Caution");
        }
    }

    public void NoBuy()
    {
        PopupManager.instance.HidePopup(PopupName.POPUP_BUY_ITEM);
    }
}
