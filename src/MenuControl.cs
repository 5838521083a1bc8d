/*
 * Controls the main menu. It labels its buttons, keeps the home music playing and shows badge
 * images for things that can be claimed. The static instance set in Awake lets the daily quest
 * scripts call InitUINotify after a claim. InitUINotify rebuilds three badge groups from
 * GameManager.dataSave: spin and chest, quests and achievements, and the daily gift. Most button
 * handlers play a click and open a window or popup. Start also opens the daily reward popup on its
 * own when today's gift is unclaimed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuControl : MonoBehaviour
{
    public Animator shipIconAni;
    public Image iSpinChestNotify;
    public Image iQuestAchievementNotify;
    public Image iSpinNotify;
    public Image iChestNotify;
    public Image iQuestNotify;
    public Image iAchievementNofity;
    public Image iOtherNotify;
    public Image iDailyGiftNotify;
    /// <summary>
    /// Set in Awake. Callers that go through it need this object to have awakened first, or they
    /// read null.
    /// </summary>
    public static MenuControl instance;

    public Text tPlay;
    public Text tUpgrade;
    public Text tDailyTask;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each check hides its badges first and then shows them again from the current save, so
    /// calling this after any change keeps the badges current.
    /// </summary>
    public void InitUINotify()
    {
        CheckHaveSpinChest();
        CheckHaveQuestAchievementCanReward();
        CheckHaveDailyReward();
    }

    public void InitText()
    {
        tPlay.text = LanguageManager.GetText(LanguageKey.btn_play).ToUpper();
        tUpgrade.text = LanguageManager.GetText(LanguageKey.title_upgrade);
        tDailyTask.text = LanguageManager.GetText(LanguageKey.title_daily_task);
    }

    void OnEnable()
    {
        GameDefine.instance.topBar.SetActive(true);
        InitText();
        // Sets normal time flow each time the menu is shown.
        Time.timeScale = 1;
        // The ship icon animation stays off until StartShipIconAni turns it on.
        shipIconAni.enabled = false;
        SoundManager.instance.StopSound();
        // HOME_1 starts only when no music is playing or a different clip is loaded, so a return
        // to the menu with it already playing does not restart it.
        if (SoundManager.instance.AS_MUSIC.isPlaying == false)
        {
            SoundManager.instance.PlayMusic(AudioClipType.HOME_1);
        }
        else
        {
            if (SoundManager.instance.AS_MUSIC.clip != SoundManager.instance.GetMusicClip(AudioClipType.HOME_1))
            {
                SoundManager.instance.PlayMusic(AudioClipType.HOME_1);
            }
        }
        InitUINotify();
    }

    void Start()
    {
        InitUINotify();
        // listDailyGift is read at dailyCount - 1, so dailyCount must be at least 1, and a 0 entry
        // means the gift is unclaimed. The popup opens only when openGameCount is 2 or more.
        if (GameManager.dataSave.listDailyGift[GameManager.dataSave.dailyCount - 1] == 0
            && GameManager.dataSave.openGameCount >= 2
        )
        {
            PopupManager.instance.ShowPopup(PopupName.POPUP_DAILY_REWARD, 0.7f);
        }
    }

    public void StartShipIconAni()
    {
        shipIconAni.enabled = true;
    }

    public void Play()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        WindowManager.OpenWindow(GameWindow.GW_SELECT_LEVEL);
    }

    public void ShowUpgradeShipPopup()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_UPGRADE_SHIP,1);
    }


    public void ShowSpin()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_SPIN_CHEST,1);
    }

    public void ShowSetting()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_SETTING, .7f);
    }

    public void ShowDailyTask()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_QUEST,1);
    }

    public void ShowRate()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
    }

    public void ShowTop()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
    }

    public void ShowDailyGift()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_DAILY_REWARD,.7f);
    }

    public void ShowOther()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.ShowPopup(PopupName.POPUP_OTHER,1);
    }

    void CheckHaveDailyReward()
    {
        var haveDailyGift = false;
        // Same unclaimed-gift test as Start; it drives both the gift badge and the shared badge
        // for other items.
        if (GameManager.dataSave.listDailyGift[GameManager.dataSave.dailyCount - 1] == 0)
        {
            haveDailyGift = true;
        }
        iOtherNotify.gameObject.SetActive(false);
        iDailyGiftNotify.gameObject.SetActive(false);
        if (haveDailyGift)
        {
            iOtherNotify.gameObject.SetActive(true);
            iDailyGiftNotify.gameObject.SetActive(true);
        }
    }

    public void CheckHaveQuestAchievementCanReward()
    {
        // All three badges start hidden so that badges from an earlier call clear when nothing is
        // claimable.
        iQuestAchievementNotify.gameObject.SetActive(false);
        iQuestNotify.gameObject.SetActive(false);
        iAchievementNofity.gameObject.SetActive(false);
        var haveQuestAchievement = false;
        // The quest badge shows if any milestone reward is CAN or any quest has reached its target
        // without being claimed.
        for (int i = 0; i < GameManager.dataSave.dailyQuestReward.Length; i++)
        {
            if (GameManager.dataSave.dailyQuestReward[i] == ClaimStatus.CAN)
            {
                haveQuestAchievement = true;
                break;
            }
        }
        for (int i = 0; i < GameManager.dataSave.listDailyQuest.Count; i++)
        {
            var questData = GameManager.dataSave.listDailyQuest[i];
            if (questData.value >= questData.valueNeed && questData.isCompleted == false)
            {
                haveQuestAchievement = true;
                break;
            }
        }

        if (haveQuestAchievement)
        {
            iQuestAchievementNotify.gameObject.SetActive(true);
            iQuestNotify.gameObject.SetActive(true);
        }
        var haveAchievement = false;
        if (GameManager.dataSave.listAchievement.Count > 0)
        {
            // Checks each index below a sixth of AchievementDataList.Count, using integer
            // division; for example, 30 entries check 0 to 4.
            for (int i = 0; i < GameManager.AchievementDataList.Count / 6; i++)
            {
                if (GameManager.CheckAchievementReward(i))
                {
                    haveAchievement = true;
                    break;
                }
            }
        }
        if (haveAchievement)
        {
            // The combined badge is shared, so either quests or achievements can turn it on.
            iQuestAchievementNotify.gameObject.SetActive(true);
            iAchievementNofity.gameObject.SetActive(true);
        }
    }

    void CheckHaveSpinChest()
    {
        iSpinNotify.gameObject.SetActive(false);
        iChestNotify.gameObject.SetActive(false);
        iSpinChestNotify.gameObject.SetActive(false);
        // The spin badge shows for a free spin flag of 1 or any stored spins. The chest badges
        // below show for an owned epic or normal chest whose open flag is set.
        if (GameManager.dataSave.haveFreeSpin.GetValue() == 1 || GameManager.dataSave.spinCount.GetValue() > 0)
        {
            iSpinChestNotify.gameObject.SetActive(true);
            iSpinNotify.gameObject.SetActive(true);
        }
        if (GameManager.dataSave.chestEpicCount.GetValue() > 0 && GameManager.dataSave.canOpenEpicChest)
        {
            iSpinChestNotify.gameObject.SetActive(true);
            iChestNotify.gameObject.SetActive(true);
        }
        if (GameManager.dataSave.chestNormalCount.GetValue() > 0 && GameManager.dataSave.canOpenNormalChest)
        {
            iSpinChestNotify.gameObject.SetActive(true);
            iChestNotify.gameObject.SetActive(true);
        }
    }
}
