/*
 * Keeps one item slot button in step with that item's saved count, which is stored in
 * GameManager.dataSave.listItemSaveInfo at the index of the item type. The slot shows the count as
 * a background sprite and an "x N" label. The quantity setter writes any changed count back to the
 * save and saves; both setters pick the background from the count and the selection. A click on a
 * booster with stock reserves one unit and sets the matching GameManager.isUsing flag, and a
 * second click returns the unit. A click with no stock opens the buy popup for this type and
 * price. The start-ship slot skips the count visuals and opens the ship selection popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemModule : MonoBehaviour {

    /// <summary>
    /// Backing value for quantity; the setter also copies it into the save data.
    /// </summary>
    private SafeInt _quantity;
    public Text tQuantity;
    private bool _isSelected;
    /// <summary>
    /// Price handed to the buy popup when the slot is clicked with no stock.
    /// </summary>
    public int price;
    public Image iItemIcon;
    /// <summary>
    /// Image of the Button on this object, cached in Awake; both setters write its sprite, so
    /// neither may run before Awake.
    /// </summary>
    private Image btImg;
    public ItemType type;
    private Button bt;

    public bool isSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            // The start-ship slot keeps its own background, as in the quantity setter.
            if (type == ItemType.IT_START_SHIP)
            {
                return;
            }
            // With zero or less, a selected slot still shows the used background, and an
            // unselected one shows the don't-have background.
            if (quantity.GetValue() <= 0)
            {
                if (!isSelected)
                {
                    btImg.sprite = GameDefine.instance.sprItemBgDontHave;
                }
                else
                {
                    btImg.sprite = GameDefine.instance.sprItemBgUsed;
                }
            }
            else
            {
                // With stock, the background only tells used from not used.
                if (value)
                {
                    btImg.sprite = GameDefine.instance.sprItemBgUsed;
                }
                else
                {
                    btImg.sprite = GameDefine.instance.sprItemBgNotUse;
                }
            }
        }
    }
    public SafeInt quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            _quantity = value;
            // save data
            if (value.GetValue() != GameManager.dataSave.listItemSaveInfo[(int)type].number.GetValue())
            {
                GameManager.dataSave.listItemSaveInfo[(int)type].number = value;
                GameManager.SaveData();
            }

            if (type != ItemType.IT_START_SHIP)
            {
                if (value.GetValue() <= 0)
                {
                    if (!isSelected)
                    {
                        btImg.sprite = GameDefine.instance.sprItemBgDontHave;
                    }
                    else
                    {
                        btImg.sprite = GameDefine.instance.sprItemBgUsed;
                    }
                }
                else
                {
                    if (isSelected)
                    {
                        btImg.sprite = GameDefine.instance.sprItemBgUsed;
                    }
                    else
                    {
                        btImg.sprite = GameDefine.instance.sprItemBgNotUse;
                    }
                }
                // The label is built from SafeInt's ToString, prefixed with "x ".
                tQuantity.text = "x " + value.ToString();
            }
            else
            {
                // The start ship shows no count label.
                tQuantity.text = string.Empty;
            }

        }
    }

    /// <summary>
    /// Reloads the count from save and, for the start ship, shows the chosen ship and skin sprite;
    /// it leaves the selection unchanged. PopupLevel.InitListItems calls it after a purchase.
    /// </summary>
    public void Init()
    {
        // dynamic initialization
        quantity = GameManager.dataSave.listItemSaveInfo[(int)type].number;
        if (type == ItemType.IT_START_SHIP)
        {
            iItemIcon.sprite = GameDefine.instance.listShipInfo[GameManager.startShipId].listSkinSprites[GameManager.startShipSkin];
        }
    }

    void Awake()
    {
        // Button and image are cached before the quantity assignment below because its setter
        // writes btImg.sprite.
        bt = GetComponent<Button>();
        btImg = bt.image;
        bt.onClick.AddListener(() => { OnClick(); });
        // initialization
        quantity = GameManager.dataSave.listItemSaveInfo[(int)type].number;
        if (type == ItemType.IT_START_SHIP)
        {
            iItemIcon.sprite = GameDefine.instance.listShipInfo[GameManager.startShipId].listSkinSprites[GameManager.startShipSkin];
        }
        // Setting the slot unselected picks the first background from the loaded count.
        isSelected = false;
    }


    // default icon
    void Start()
    {
        // Publishes this slot's icon at its item index; PopupBuyItemControl.SetItem reads it for
        // the popup icon.
        GameDefine.instance.listItemsSpr[(int)type] = iItemIcon.sprite;
    }

    void OnEnable()
    {
        // Reloads only when a Button was cached in Awake.
        if (bt != null)
        {
            // dynamic initialization
            quantity = GameManager.dataSave.listItemSaveInfo[(int)type].number;
            if (type == ItemType.IT_START_SHIP)
            {
                iItemIcon.sprite = GameDefine.instance.listShipInfo[GameManager.startShipId].listSkinSprites[GameManager.startShipSkin];
            }
            // This clears only the selection and background, not the count or any
            // GameManager.isUsing flag.
            isSelected = false;
        }
    }

    public void OnClick()
    {
        // The five booster cases follow one pattern: deselect applies ++ and clears the flag,
        // select with stock applies -- and sets it. Each change passes through the quantity
        // setter, so the save is written at once.
        switch (type)
        {
            case ItemType.IT_HEART:
                if (isSelected)
                {
                    isSelected = false;
                    quantity++;
                    GameManager.isUsingHeart = false;
                }
                else
                {
                    // With zero or less, nothing is selected; the buy popup is shown and given
                    // this type and price.
                    if (quantity.GetValue() <= 0)
                    {
                        PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
                        PopupBuyItemControl.instance.SetItem(type, price);
                    }
                    else
                    {
                        isSelected = true;
                        quantity--;
                        GameManager.isUsingHeart = true;
                    }
                }
                break;

            case ItemType.IT_MISSILE:
                if (isSelected)
                {
                    isSelected = false;
                    quantity++;
                    GameManager.isUsingMissile = false;
                }
                else
                {
                    if (quantity.GetValue() <= 0)
                    {
                        PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
                        PopupBuyItemControl.instance.SetItem(type, price);
                    }
                    else
                    {
                        isSelected = true;
                        quantity--;
                        GameManager.isUsingMissile = true;
                    }
                }
                break;

            case ItemType.IT_POWER:
                if (isSelected)
                {
                    isSelected = false;
                    quantity++;
                    GameManager.isUsingPower = false;
                }
                else
                {
                    if (quantity.GetValue() <= 0)
                    {
                        PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
                        PopupBuyItemControl.instance.SetItem(type, price);
                    }
                    else
                    {
                        isSelected = true;
                        quantity--;
                        GameManager.isUsingPower = true;
                    }
                }
                break;

            case ItemType.IT_SUPER_POWER:
                if (isSelected)
                {
                    isSelected = false;
                    quantity++;
                    GameManager.isUsingSuperPower = false;
                }
                else
                {
                    if (quantity.GetValue() <= 0)
                    {
                        PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
                        PopupBuyItemControl.instance.SetItem(type, price);
                    }
                    else
                    {
                        isSelected = true;
                        quantity--;
                        GameManager.isUsingSuperPower = true;
                    }
                }
                break;

            case ItemType.IT_SHIELD:
                if (isSelected)
                {
                    isSelected = false;
                    quantity++;
                    GameManager.isUsingShield = false;
                }
                else
                {
                    if (quantity.GetValue() <= 0)
                    {
                        PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
                        PopupBuyItemControl.instance.SetItem(type, price);
                    }
                    else
                    {
                        isSelected = true;
                        quantity--;
                        GameManager.isUsingShield = true;
                    }
                }
                break;

            // No unit is reserved; ship choice happens in its own popup.
            case ItemType.IT_START_SHIP:
                PopupManager.instance.ShowPopup(PopupName.POPUP_SELECT_START_SHIP, 0.7f);
                break;
        }
    }
}
