/*
 * Shows one reward entry as its item sprite and a quantity label, abbreviating thousands.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpinItem : MonoBehaviour
{
    public Image img;
    public Image iItemIcon;
    public Text tItemQuantity;
    public DailyRewardControl.DailyRewardItemStruct item;

    public void Init()
    {
        iItemIcon.sprite = GameManager.PackItemTypeToSprite(item.type);
		GameManager.SetNativeSize(iItemIcon, -1, 52);

        if (item.quantity < 1000)
        {
            tItemQuantity.text = item.quantity.ToString();
        }
        else
        {
            // Integer division drops the remainder: 2500 shows as 2k, while 999 stays 999.
            tItemQuantity.text = (item.quantity / 1000) + "k";
        }
     }
}
