/*
 * Binds the menu's meta buttons and the daily reward, setting, language, other, mail-us and notify
 * popups to their controls' methods. It relies on Popups having filled the popups dictionary, set
 * languageGrid and linked the rate popup to the mail-us popup, so it must run after Popups.
 */
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Daily gift, quests and achievements, settings and language, the other / rate / mail popups: their
/// buttons as the editor wires them.
/// </summary>
public static partial class MainScene
{
    static partial void Meta()
    {
        MenuControl m = menu.GetComponent<MenuControl>();
        Click("DailyGift", menu.transform, m.ShowDailyGift);
        Click("Quest", menu.transform, m.ShowDailyTask);
        Click("Setting", menu.transform, m.ShowSetting);
        Click("Other", menu.transform, m.ShowOther);

        DailyRewardControl daily = popups[PopupName.POPUP_DAILY_REWARD].GetComponent<DailyRewardControl>();
        Click("Close", Board(daily), daily.Close);
        // The button goes on the grid's item template, the DailyRewardItem row, not on a shown
        // row.
        DailyRewardItem day = daily.gridView.itemTemplate.GetComponent<DailyRewardItem>();
        On(day.gameObject.AddComponent<Button>(), day.Reward);

        PopupSettingControl setting = popups[PopupName.POPUP_SETTING].GetComponent<PopupSettingControl>();
        Click("Language", Board(setting), setting.ChooseLanguage);
        Click("Close", Board(setting), setting.Close);
        // languageGrid belongs to the choose-language popup, set in Popup. Popups also hands it to
        // the setting popup as its gridView.
        ChooseLanguageItem flag = languageGrid.itemTemplate.GetComponent<ChooseLanguageItem>();
        On(flag.gameObject.AddComponent<Button>(), flag.Select);
        PopupChooseLanguageControl choose = popups[PopupName.POPUP_CHOOSE_LANGUAGE].GetComponent<PopupChooseLanguageControl>();
        Click("Close", Board(choose), choose.Close);

        PopupOtherControl other = popups[PopupName.POPUP_OTHER].GetComponent<PopupOtherControl>();
        // Same handler as the menu's own DailyGift button.
        Click("DailyGift", Board(other), m.ShowDailyGift);
        Click("InviteFriends", Board(other), other.InviteFriendFB);
        Click("InviteFirebase", Board(other), other.InviteFirebase);
        Click("LikePage", Board(other), other.ViewFanPage);
        Click("RateUs", Board(other), other.Rate);
        Click("MoreGames", Board(other), other.MoreGames);
        Click("ShareGame", Board(other), other.Share);
        Click("Messenger", Board(other), other.ShareViaFBMessenger);
        // This popup closes through PopupManager by name rather than through a method on its
        // control.
        Click("Close", Board(other), () => PopupManager.instance.HidePopup(PopupName.POPUP_OTHER));

        PopupRateControl rate = popups[PopupName.POPUP_RATE].GetComponent<PopupRateControl>();
        // Popups linked the rate popup to the mail-us popup, so Board(mail) is the mail-us popup's
        // board, not the rate popup's.
        PopupMailUsControl mail = rate.popupMailUsControl;
        Click("MailUs", Board(mail), mail.MailUs);
        Click("NotNow", Board(mail), mail.NotNoew);

        PopupNotifyControl notify = popups[PopupName.POPUP_NOTIFY].GetComponent<PopupNotifyControl>();
        Click("Ok", Board(notify), notify.Ok);
        Click("Close", Board(notify), notify.Close);
    }
}
