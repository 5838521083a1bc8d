/*
 * One gold product entry. It works like the crystal entry, but credits coins and also hands its
 * price Text to the product module.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopGoldItem : ShopItemBase {
    public int id;
    public Image iCoinIcon;
    public Text tProductValue;
    public Text tInfo;
    public Text tBuy;
    public Text tPrice;

	void Start ()
    {
        productModule.cpn = this;
        // Gives the module this item's price label, so code that holds only the module can reach
        // it.
        productModule.tPrice = tPrice;
        Init();
    }

    public void PurchaseSucceeded()
    {
        GameManager.dataSave.coin += new SafeInt((int)productModule.productValue);
		GameManager.CreateRewardEffect (5, transform.position, GameDefine.instance.sprCoin, (int)productModule.productValue);
		GameManager.SaveData ();
	}
	
	void OnEnable ()
    {
        if(productModule != null)
        {
            Init();
        }
    }

    public override void Init()
    {
        tProductValue.text = productModule.productValue.ToString();
        string content = LanguageManager.GetText(LanguageKey.msg_get_gold_in_game);
        // The localized text's {0} is replaced by the amount, e.g. 1000 for a productValue of
        // 1000.
        content = content.Replace("{0}", productModule.productValue.ToString());
        tInfo.text = content;
        tBuy.text=LanguageManager.GetText(LanguageKey.btn_buy);
		if (PopupShopControl.canBuy == true)
		{
			tPrice.text = productModule.productDefaultPrice;
		}
		else
		{
			tPrice.text = LanguageManager.GetText(LanguageKey.title_loading);
		}
    }
}
