/*
 * Shows a localized or literal message with a title and an OK label. On OK, shortage messages open
 * the shop before the popup hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupNotifyControl : MonoBehaviour
{
    public Text tInfo;
    public Text tTitle;
    public Text tOk;

    private LanguageKey lgKey;

    /// <summary>
    /// Remembers the key so Ok can tell which message is showing. The title is used as given, not
    /// looked up.
    /// </summary>
    public void SetText(LanguageKey infoKey,string title="Caution")
    {
        lgKey=infoKey;
        tOk.text=LanguageManager.GetText(LanguageKey.title_ok);
        tInfo.text=LanguageManager.GetText(infoKey);
        tTitle.text=title;
    }

    public void SetText(string info,string title="Caution")
    {
        // Stores a key that none of Ok's checks match, so a literal message only closes on OK.
        lgKey=LanguageKey.btn_no;
        tOk.text=LanguageManager.GetText(LanguageKey.title_ok);
        tInfo.text=info;
        tTitle.text=title;
    }

    public void Ok()
    {
        // Crystal shortage keys open the shop on the crystal tab, and gold shortage keys below
        // open it on the gold tab. The notify popup is hidden in every case.
        if(lgKey==LanguageKey.msg_not_enough_crystal || lgKey == LanguageKey.msg_not_enough_crystal_1 || lgKey == LanguageKey.msg_not_enough_x_crystal)
        {
            GameObject shop = PopupManager.instance.ShowPopup (PopupName.POPUP_SHOP, 1f, 0);
            PopupShopControl shopControl = shop.GetComponent<PopupShopControl> ();
            shopControl.tab = ShopTab.CRYSTAL;
        }
        if(lgKey==LanguageKey.msg_not_enough_gold || lgKey==LanguageKey.msg_not_enough_gold_1 || lgKey == LanguageKey.msg_not_enough_x_gold)
        {
            GameObject shop = PopupManager.instance.ShowPopup (PopupName.POPUP_SHOP, 1f, 0);
            PopupShopControl shopControl = shop.GetComponent<PopupShopControl> ();
            shopControl.tab = ShopTab.GOLD;
        }
        PopupManager.instance.HidePopup (PopupName.POPUP_NOTIFY);
    }

    public void Close()
    {
        PopupManager.instance.HidePopup (PopupName.POPUP_NOTIFY);
    }
}
