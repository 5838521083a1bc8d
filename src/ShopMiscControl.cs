/*
 * Fills the misc tab with one ShopMiscItem per product. Each item gets its list index as id and
 * the matching entry of listMisc, which must be at least as long as listProduct.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class ShopMiscControl : ShopGroupBase
{
    public List<ItemType> listMisc;
    public GridView gridView;
    bool isInitialized = false;
    public static ShopMiscControl instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        for (int i = 0; i < listProduct.Count; i++)
        {
			// Index 5 is left out once ads are removed, and index 6 once double gold is owned, so
			// those one-time purchases stop showing.
			if (i == 5 && GameManager.dataSave.isRemoveAds == true) {
				continue;
			}
			if (i == 6 && GameManager.dataSave.isDoubleGoldForever == true) {
				continue;
			}
			var item = gridView.AddContent();
            var itemCom = item.GetComponent<ShopMiscItem>();
            itemCom.id = i;
            itemCom.itemType = listMisc[i];
            itemCom.productModule = listProduct[i];
        }
        isInitialized = true;
    }

    void OnEnable()
    {
        if (isInitialized)
        {
            gridView.ScrollToStart();
        }
    }
}
