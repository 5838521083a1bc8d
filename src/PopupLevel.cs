/*
 * Runs the level popup shown before play. Each enable picks a default difficulty from the stage's
 * stars, fills the campaign or endless texts, and clears the start-ship and booster flags. It then
 * computes the gold reward and which difficulty arrows show. NextDifficult and BackDifficult keep
 * difficulty within 1 to 3 and recompute the required stars, reward and arrows. Play proceeds only
 * if the star total for levels 1 to levelMax reaches the requirement; any close other than Play
 * deselects each selected ItemModule through its OnClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupLevel : MonoBehaviour
{

    public Text tTittle;
    public Text tStart;
    public Text tDificult;
    public Text tAward;
    public Text tRequireStar;

    public List<ItemModule> listItems;


    #region TEST
    public static PopupLevel instance;
    int requireStar
    {
        get
        {
            return _requireStar;
        }
        set
        {
            _requireStar = value;
            tRequireStar.text = LanguageManager.GetText(LanguageKey.popup_require) + " " + value;
        }
    }

    int _requireStar;
    #endregion
    void Awake()
    {
        instance = this;
    }

    public void SetRequireStar()
    {
        requireStar = GameManager.GetRequireStar(GameManager.currentLevel, GameManager.difficultLevelCampaign);
    }

    public Button bNextDifficult;
    public Button bBackDifficult;

    // init 
    public void Init()
    {
        // The default difficulty is one above the stars already earned on this level, at most 3.
        // Zero stars gives difficulty 1.
        GameManager.difficultLevelCampaign = Math.Min(GameManager.dataSave.listStage[GameManager.currentLevel].star.GetValue() + 1, 3);
        tStart.text = LanguageManager.GetText(LanguageKey.btn_play);
        switch (GameManager.currentGameMode)
        {
            case GameMode.CAMPAIGN:
                SetRequireStar();
                campaignUI.SetActive(true);
                endlessUI.SetActive(false);
                tTittle.text = LanguageManager.GetText(LanguageKey.title_level) + " " + GameManager.currentLevel.ToString();
                tDificult.text = GameManager.GetDifficultName();
                break;
            case GameMode.ENDLESS:
                campaignUI.SetActive(false);
                endlessUI.SetActive(true);
                tChooseBoosters.text = LanguageManager.GetText(LanguageKey.msg_choose_boosters_start);
                break;
        }
        // Clears the start-ship choice and booster flags for a fresh selection.
        GameManager.startShipId = 0;
        GameManager.startShipSkin = 0;
        GameManager.isUsingMissile = false;
        GameManager.isUsingPower = false;
        GameManager.isUsingShield = false;
        GameManager.isUsingSuperPower = false;
        InitRewardGold();
        InitSelectDifficultButton();
    }

    void OnEnable()
    {
        isCloseByPlayButton = false;
        Init();
    }

    private int maxWave;
    private int multi;
    private float gold;
    /// <summary>
    /// Example: level 10, 5 waves, 0 stars, difficulty 1: multi 100, gold (19×100) + 19×5 = 1995.
    /// At difficulty 3 it becomes (int)(1995×1.5) = 2992.
    /// </summary>
    void InitRewardGold()
    {
        maxWave = GameManager.GetMaxWaveInLevel(GameManager.currentLevel);
        // A difficulty above the stars already earned pays 100 per base unit; an earned one pays
        // 10.
        multi = GameManager.dataSave.listStage[GameManager.currentLevel].star.GetValue() < GameManager.difficultLevelCampaign ? 100 : 10;
        if (GameManager.currentLevel < 41)
        {
            gold = (GameManager.currentLevel + 9) * multi;
        }
        else
        {
            // From level 41 the base uses integer halving: level 45 gives 22 + 30 = 52.
            gold = (GameManager.currentLevel / 2 + 30) * multi;
        }
        gold = gold + (9 + GameManager.currentLevel) * maxWave;
        // Each difficulty step adds 25 per cent, truncated to whole gold.
        gold = (int)(gold * (double)((1f + (GameManager.difficultLevelCampaign - 1) * 0.25f)));
        tAward.text = LanguageManager.GetText(LanguageKey.msg_award) + " " + gold + " " + LanguageManager.GetText(LanguageKey.msg_gold);
    }

    public void InitListItems()
    {
        // Called by PopupBuyItemControl.Buy after a purchase.
        for (int i = 0; i < listItems.Count; i++)
        {
            listItems[i].Init();
        }
    }

    // init select items to default
    private bool isCloseByPlayButton = false;
    void OnDisable()
    {
        // Each selected slot is clicked again, which hands back its reserved unit and clears its
        // flag.
        if (!isCloseByPlayButton)
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                if (listItems[i].isSelected)
                {
                    listItems[i].OnClick();
                }
            }
        }
    }

    public void Close()
    {
        // If no window is open, the menu is opened before the popup hides.
        if (WindowManager.GetOpeningWindow() == GameWindow.GW_NONE)
        {
            WindowManager.OpenWindow(GameWindow.GW_MENU);
        }
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        PopupManager.instance.HidePopup(PopupName.POPUP_LEVEL);
    }

    public void Play()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        if (GameManager.GetTotalStar(1, GameManager.dataSave.levelMax.GetValue()) >= requireStar)
        {
            if (WindowManager.GetOpeningWindow() == GameWindow.GW_NONE)
            {
                // With no window open, picking the same level as currentLevelTemp is reported as a
                // retry.
                if (GameManager.currentLevel == GameManager.currentLevelTemp)
                {
                    Debug.Log("Retry level " + GameManager.currentLevel);
                    SUGame.Get<SUAnalytics>().LevelRetry(GameManager.currentLevel);
                }
            }
            // Set before Close so OnDisable keeps the chosen boosters.
            isCloseByPlayButton = true;
            // self close
            Close();
            // open game play
            WindowManager.OpenWindow("GamePlay");
        }
        else
        {
            string msg = LanguageManager.GetText(LanguageKey.msg_require_star);
            // The message's "{0}" placeholder receives the required star count.
            msg = msg.Replace("{0}", requireStar.ToString());
            GameManager.ShowNotify(msg, "Caution");
        }
    }

    void InitSelectDifficultButton()
    {
        // The back arrow hides at difficulty 1 or lower, and the next arrow at 3 or higher.
        if (GameManager.difficultLevelCampaign <= 1)
        {
            if (bBackDifficult.gameObject.activeInHierarchy)
            {
                bBackDifficult.gameObject.SetActive(false);
            }
        }
        else if (!bBackDifficult.gameObject.activeInHierarchy)
        {
            bBackDifficult.gameObject.SetActive(true);
        }
        if (GameManager.difficultLevelCampaign >= 3)
        {
            if (bNextDifficult.gameObject.activeInHierarchy)
            {
                bNextDifficult.gameObject.SetActive(false);
            }
        }
        else if (!bNextDifficult.gameObject.activeInHierarchy)
        {
            bNextDifficult.gameObject.SetActive(true);
        }
    }

    public void NextDifficult()
    {
        // Stops at 3; each step refreshes the label, requirement, reward and arrows in that order.
        if (GameManager.difficultLevelCampaign < 3)
        {
            GameManager.difficultLevelCampaign = GameManager.difficultLevelCampaign + 1;
            tDificult.text = GameManager.GetDifficultName();
            SetRequireStar();
            InitRewardGold();
            InitSelectDifficultButton();
        }
    }

    public void BackDifficult()
    {
        // Stops at 1, mirroring NextDifficult.
        if (GameManager.difficultLevelCampaign > 1)
        {
            GameManager.difficultLevelCampaign = GameManager.difficultLevelCampaign - 1;
            tDificult.text = GameManager.GetDifficultName();
            SetRequireStar();
            InitRewardGold();
            InitSelectDifficultButton();
        }
    }

    // endless
    public GameObject endlessUI;
    // campaign
    public GameObject campaignUI;
    /// <summary>
    /// Endless-mode prompt, filled in Init.
    /// </summary>
    public Text tChooseBoosters;
}
