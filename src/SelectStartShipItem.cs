/*
 * Shows one start-ship option as a button with its icon and owned count, and on click either picks
 * that ship and skin for the level list or opens a purchase popup for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectStartShipItem : MonoBehaviour
{
    public Image iShipIcon;
    public Text tQuantity;
    private int _quantity = 0;
    public int quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            // Keeps the label in step with the stored count, so assigning 3 shows "x 3".
            _quantity = value;
            tQuantity.text = "x " + value.ToString();
        }
    }
    public int id = 0;
    public int skin = 0;
    public int price = 0;

    private Button bt;

    void Awake()
    {
        bt = GetComponent<Button>();
        bt.onClick.AddListener(() => { Select(); });
    }

    public void Init()
    {
       
        // Only loads the count when id falls inside the defined ship list.
        if (id < GameDefine.instance.listShipInfo.Count) {
            quantity = GameManager.GetShipSaveInfo(id, skin).itemCount.GetValue();
        }
    }

    void OnEnable()
    {
        quantity = GameManager.GetShipSaveInfo(id, skin).itemCount.GetValue();
        iShipIcon.sprite = GameDefine.instance.listShipInfo[id].listSkinSprites[skin];

    }

    private void Select()
    {
        // A zero count means none are owned, so the click offers to buy instead, passing price, id
        // and skin.
        if (quantity > 0)
        {
            GameManager.startShipId = id;
            GameManager.startShipSkin = skin;
            PopupLevel.instance.InitListItems();
            PopupManager.instance.HidePopup(PopupName.POPUP_SELECT_START_SHIP);
          
        }
        else
        {
            PopupManager.instance.ShowPopup(PopupName.POPUP_BUY_ITEM, 0.7f);
            PopupBuyItemControl.instance.SetItem(ItemType.IT_START_SHIP, price, id, skin);
        }
    }
}
