/*
 * Fills the crystal tab's grid with one ShopCrystalItem per product in Start, then scrolls back to
 * the start each time the tab is enabled after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class ShopCrystalControl : ShopGroupBase {
    public GridView gridView;

    bool isInitialized = false;
    void Start ()
    {
        for (int i = 0; i < listProduct.Count; i++)
        {
            var item = gridView.AddContent();
            var itemCom = item.GetComponent<ShopCrystalItem>();
            itemCom.productModule = listProduct[i];
        }
        isInitialized = true;

    }

    void OnEnable()
    {
        if(isInitialized)
        {
            gridView.ScrollToStart();
        }
    }
}
