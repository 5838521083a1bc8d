/*
 * One crystal product entry. It links itself to its product module and shows the amount, a
 * localized description, and either the store price or a loading label depending on canBuy. On a
 * completed purchase it adds the crystals and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopCrystalItem : ShopItemBase {
    public Image iCrystalIcon;
    public Text tProductValue;
    public Text tInfo;
    public Text tBuy;
    public Text tPrice;

	void Start ()
    {
        productModule.cpn = this;
        Init();
    }

    public void PurchaseSucceeded()
    {
        // productValue is truncated to an int, so 99.9 adds 99.
        GameManager.dataSave.crystal += new SafeInt((int)productModule.productValue);
		GameManager.CreateRewardEffect (5, transform.position, GameDefine.instance.sprCrystal, (int)productModule.productValue);
		GameManager.SaveData ();
	}
	
	void OnEnable ()
    {
        // Skips Init until the group has assigned a module; Start handles the first fill.
        if (productModule != null)
        {
            Init();
        }
    }

    public override void Init()
    {
        Debug.Log("Init Crystal");
        tProductValue.text = productModule.productValue.ToString();
        string content = LanguageManager.GetText(LanguageKey.msg_get_crestals);
        content = content.Replace("{0}", productModule.productValue.ToString());
        tInfo.text = content;
        tBuy.text = LanguageManager.GetText(LanguageKey.btn_buy);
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
