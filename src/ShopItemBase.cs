/*
 * Defines the product data each shop entry carries and the shared buy action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

[System.Serializable]
public class IAPProductModule
{
    public enum PurchaseType{COIN = 0, PACK = 1, MISC = 2, CRYSTAL = 3}

    public UnityEngine.Purchasing.ProductType productType;// type of purchase
    public string productId;// product id display on store
    public float productValue;// custom value 
    public string productDefaultPrice;
    public Text tPrice;
    public IAPProductModule.PurchaseType purchaseType;
    /// <summary>
    /// Set by each item in Start to point back at its own component.
    /// </summary>
    public Component cpn;
}

public abstract class ShopItemBase : MonoBehaviour {    
    public IAPProductModule productModule;
    public abstract void Init();
    public void BuyProduct()
    {
		// Does nothing while canBuy is false, so taps during loading are dropped.
		if (PopupShopControl.canBuy == true)
		{
	        PopupShopControl.instance.iapManager.BuyProductId(productModule.productId);
		}
    }
}
