/*
 * Shop popup with four tabs: gold, pack, misc and crystal. The tab property hides the previous
 * tab's group and unhighlights its button, then shows and highlights the new one. Start gathers
 * every product of every shop group into one list for a new IAPManager and turns purchasing off
 * through the static canBuy, which item views check before showing prices or buying. The top bar
 * is shown on enable, and hidden on disable only when the game state is NONE or SAVE_LIFE.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using DG.Tweening;

public class PopupShopControl : MonoBehaviour
{
    public IAPManager iapManager;
    public List<ShopGroupBase> listShopGroup;
    public GameObject goldGroup;
    public GameObject packGroup;
    public GameObject miscGroup;
    public GameObject crystalGroup;

    private ShopTab _tab;
    public Sprite sprTabShow;
    public Sprite sprTabHide;
    public List<Image> listButtonTabImage;

    public Text tShop;
    public Text tTabCoin;
    public Text tTabPack;
    public Text tTabMisc;
    public Text tTabCrystal;

    /// <summary>
    /// Static so item views reach it without a shop reference; reset to false in Start.
    /// </summary>
    public static bool canBuy;

    public static PopupShopControl instance;
    public List<IAPProductModule> listAllIapProduct;

    private void InitText()
    {
        tTabCoin.text = LanguageManager.GetText(LanguageKey.msg_gold);
        tTabMisc.text = LanguageManager.GetText(LanguageKey.title_misc);
        tTabPack.text = LanguageManager.GetText(LanguageKey.title_pack);
        tTabCrystal.text = LanguageManager.GetText(LanguageKey.title_crystal);
    }

    void OnEnable()
    {
        GameDefine.instance.topBar.SetActive(true);
        InitText();
    }


    void OnDisable()
    {
        if (GameManager.gameState == GameState.NONE || GameManager.gameState == GameState.SAVE_LIFE )
        {
            if (GameDefine.instance != null && GameDefine.instance.topBar != null)
            {
                GameDefine.instance.topBar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// listButtonTabImage is indexed by the tab's enum value, so its order must follow ShopTab; a
    /// value outside the list throws.
    /// </summary>
    public ShopTab tab
    {
        get { return _tab; }
        set
        {
            listButtonTabImage[(int)_tab].sprite = sprTabHide;
            switch (_tab)
            {
                case ShopTab.GOLD:
                    goldGroup.SetActive(false);
                    break;
                case ShopTab.PACK:
                    packGroup.SetActive(false);
                    break;
                case ShopTab.MISC:
                    miscGroup.SetActive(false);
                    break;
                case ShopTab.CRYSTAL:
                    crystalGroup.SetActive(false);
                    break;
                default:
                    break;
            }

            _tab = value;
            listButtonTabImage[(int)_tab].sprite = sprTabShow;
            switch (_tab)
            {
                case ShopTab.GOLD:
                    goldGroup.SetActive(true);
                    break;
                case ShopTab.PACK:
                    packGroup.SetActive(true);
                    break;
                case ShopTab.MISC:
                    miscGroup.SetActive(true);
                    break;
                case ShopTab.CRYSTAL:
                    crystalGroup.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        canBuy = false;


        listAllIapProduct = new List<IAPProductModule>();
        tab = ShopTab.GOLD;
        // Products are added group by group, in listShopGroup order.
        for (int i = 0; i < listShopGroup.Count; i++)
        {
            for (int j = 0; j < listShopGroup[i].listProduct.Count; j++)
            {
                listAllIapProduct.Add(listShopGroup[i].listProduct[j]);
            }
        }
        iapManager = new IAPManager(listAllIapProduct);

        // Groups are deactivated after their products are gathered, then GOLD is assigned again so
        // the setter reactivates goldGroup.
        for (int i = 0; i < listShopGroup.Count; i++)
        {
            listShopGroup[i].gameObject.SetActive(false);
        }
        tab = ShopTab.GOLD;
    }

    /// <summary>
    /// Casts a raw index to ShopTab for button callbacks; the number must be a ShopTab value within
    /// listButtonTabImage.
    /// </summary>
    public void OPENTAB(int id)
    {
        tab = (ShopTab)id;
    }
}
