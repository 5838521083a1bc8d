/*
 * Drives the shared top bar: each frame it copies the saved coin and crystal totals into their
 * labels, and its back action closes the topmost popup or leaves level selection for the menu. A
 * static instance set in Awake lets other code reach the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarControl : MonoBehaviour
{
    public static TopBarControl instance;
    public Text tCoin, tCrystal;
    public Button bBack;
    public Image iCoinIcon, iCrystalIcon;
    /// <summary>
    /// Counts presses made while back is locked; the fiftieth unlocks it and resets the count
    /// without acting on that press.
    /// </summary>
    int clickBackCount;
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        
        // Skips the labels while no save data is loaded, and skips each total separately while it
        // is null.
        if (GameManager.dataSave != null)
        {
            if (GameManager.dataSave.coin != null)
            {
                tCoin.text = GameManager.dataSave.coin.ToString();
            }
            if (GameManager.dataSave.crystal != null)
            {
                tCrystal.text = GameManager.dataSave.crystal.ToString();
            }

        }
    }

    public void Back()
    {
        if (GameManager.canClickBackButton == false) {
            clickBackCount++;
            if (clickBackCount >= 50) {
                clickBackCount = 0;
                GameManager.canClickBackButton = true;
            }
            return;
        }
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupStruct showingPopup = PopupManager.instance.GetShowingPopup();
        GameWindow openingWindow = WindowManager.GetOpeningWindow();
        if (showingPopup != null)
        {
            PopupManager.instance.HidePopup(showingPopup.popup);
           
            // Win and lose popups return to the menu; the level popup reopens the menu only if the
            // menu was already open; other popups are just hidden.
            switch (showingPopup.popup) {
                case PopupName.POPUP_WIN:
                    WindowManager.OpenWindow(GameWindow.GW_MENU);
                    break;
                case PopupName.POPUP_LOSE:
                    WindowManager.OpenWindow(GameWindow.GW_MENU);
                    break;
                case PopupName.POPUP_LEVEL:
                    if (openingWindow == GameWindow.GW_MENU) {
                        WindowManager.OpenWindow(GameWindow.GW_MENU);
                    }
                    break;
                case PopupName.POPUP_RATE:
                    break;
            }
        }
        else
        {
            if (openingWindow == GameWindow.GW_SELECT_LEVEL)
            {
                WindowManager.OpenWindow(GameWindow.GW_MENU);
                return;
            }
        }
    }

    /// <summary>
    /// The tab defaults to gold when no tab id is given.
    /// </summary>
    public void ShowShop(int shopTabId = (int)ShopTab.GOLD)
    {
        GameObject shop = PopupManager.instance.ShowPopup(PopupName.POPUP_SHOP, 1);
        shop.GetComponent<PopupShopControl>().tab = (ShopTab)shopTabId;
    }

}
