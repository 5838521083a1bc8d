/*
 * Base for a shop tab, holding the products the shop collects for purchasing.
 */
using UnityEngine;

public abstract class ShopGroupBase : MonoBehaviour {
    public System.Collections.Generic.List<IAPProductModule> listProduct;
}
