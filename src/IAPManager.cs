/*
 * Wraps Unity IAP. The constructor registers each product module's id and type and starts store
 * initialization with itself as the listener. When the store is ready, each matching module gets
 * its localized price and an "Init" message, and the shop popup is allowed to buy. From then on,
 * purchases can go through BuyProductId. Each completed purchase is matched back to its module,
 * which receives "PurchaseSucceeded" before game data is saved.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener
{
	IStoreController controller;
	IExtensionProvider extensions;
	bool isInitialized = false;

	List<IAPProductModule> productsList = new List<IAPProductModule>();
	public IAPManager(List<IAPProductModule> _productsList)
	{
		productsList = _productsList;
		Debug.Log ("so product la : " + _productsList.Count);

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		foreach (var product in productsList) {
			builder.AddProduct (product.productId, product.productType);
		}

		// Initialization is asynchronous, and the result arrives later in OnInitialized or
		// OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
	{
		controller = _controller;
		extensions = _extensions;
		PopupShopControl.canBuy = true;

		foreach (var item in controller.products.all) {
			for (int i = 0; i < productsList.Count; i++) {
				IAPProductModule productModule = productsList [i];
				if (productModule.productId == item.definition.id) {
					productModule.productDefaultPrice = item.metadata.localizedPriceString;
					// An exception in one module's Init handler is caught and logged, so the
					// remaining products still get their prices and Init calls.
					try {
						productModule.cpn.BroadcastMessage ("Init");
					} catch (Exception e) {
						Debug.Log ("Looi " + e);
					}
				}
			}
		}

		isInitialized = true;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("Loi init purchase : " + error.ToString());
	}

	//BUY: take productID and BUY
	public void BuyProductId(string productId)
	{
		Debug.Log("Buy " + productId);
		// Until OnInitialized has run, controller is unset, so the request is silently ignored
		// rather than started.
		if (isInitialized)
		{
			Product product = controller.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				controller.InitiatePurchase(product);
			}
		}
	}

	public void OnPurchaseClicked(string productId)
	{
		// Buy the consumable product using its general identifier. Expect a response either
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		controller.InitiatePurchase(productId);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		foreach (var item in productsList) {
			if (e.purchasedProduct.definition.id == item.productId) {
				Debug.Log ("Buy xong : " + item.productId);
				item.cpn.SendMessage ("PurchaseSucceeded");
				GameManager.SaveData ();
				break;
			}
		}
		
		// Complete tells the store this purchase is finished, even when no module's id matched.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
	 
	}
}
