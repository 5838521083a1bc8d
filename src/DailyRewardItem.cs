/*
 * One day's slot in the daily reward grid. DailyRewardControl sets itemStruct, day and
 * canGetReward before calling Init, which fills the icon, the localized day label and the "x"
 * quantity. Reward does nothing unless canGetReward is set; otherwise it plays the reward effect,
 * flags the day as claimed, adds the items, refreshes the grid, saves and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyRewardItem : MonoBehaviour {

    public Text tDay;
    public Text tQuantity;
    public Image iItemIcon;
    public Image iRewarded;

    public DailyRewardControl.DailyRewardItemStruct itemStruct;
    public int day;

    public bool canGetReward;

    void OnEnable()
    {
        String txtDay = LanguageManager.GetText(LanguageKey.title_day);
        // The localized template holds a {0} placeholder for the day number, so day 4 fills it
        // with "4".
        txtDay = txtDay.Replace("{0}", day.ToString());
        tDay.text = txtDay;
    }

    public void Init()
    {
        iItemIcon.sprite = GameManager.PackItemTypeToSprite(itemStruct.type);
        GameManager.SetNativeSize(iItemIcon, -1, 60);

        string txtDay = LanguageManager.GetText(LanguageKey.title_day);
        txtDay = txtDay.Replace("{0}", day.ToString());

        tDay.text = txtDay;
        tQuantity.text = "x" + itemStruct.quantity;
    }

	public void Reward()
	{        
        if (canGetReward)
        {
            SUGame.Get<SUAnalytics>().DailyReward();

            // Effect icons are capped at 5: a quantity of 3 shows 3 icons, a quantity of 12 shows
            // 5.
            int effectIconCount = itemStruct.quantity <= 5 ? itemStruct.quantity : 5;
            GameManager.CreateRewardEffect(effectIconCount, this.transform.position, iItemIcon.sprite, itemStruct.quantity, true);

            // The flag is set before InitReward runs, so the refresh shows this day as claimed and
            // clears its canGetReward, blocking a second claim.
            GameManager.dataSave.listDailyGift[day - 1] = 1;
            GameManager.UpdateSaveItem(itemStruct.type, itemStruct.quantity);

            DailyRewardControl.instance.InitReward();

            GameManager.SaveData();

            MenuControl.instance.InitUINotify();

            PopupManager.instance.HidePopup(PopupName.POPUP_DAILY_REWARD);
        }
    }
}
