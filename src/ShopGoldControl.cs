/*
 * Works like the crystal tab, but for gold: one ShopGoldItem per product, and a scroll back to the
 * start on each later enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopGoldControl : ShopGroupBase {
    public GridView gridView;

    bool isInitialized = false;
    void Start ()
    {

		for (int i = 0; i < listProduct.Count; i++)
		{
			var item = gridView.AddContent();
			var itemCom = item.GetComponent<ShopGoldItem>();
			itemCom.productModule = listProduct[i];
		}
        isInitialized = true;

    }

    void OnEnable()
    {
        // False until Start has filled the grid.
        if(isInitialized)
        {
            gridView.ScrollToStart();
        }
    }
}
