/*
 * Shows the defeat result screen and pays out the run's gold. OnEnable works out the amounts, adds
 * them to the save at once and starts ResultEffect. ResultEffect reveals the time, gold, boss and
 * total rows one after another, then sets canGoOut, and the menu, upgrade and replay buttons do
 * nothing before that. When an ad is ready, the screen also offers either the bonus button or the
 * double-gold button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupLose : MonoBehaviour
{
    public Text tTime;
    public Text tGold;
    public Text tBossKill;
    public Text tTotalGold;
    int gold;
    int totalGold;
    int bossGold;
    /// <summary>
    /// Gate for the exit buttons: cleared on every enable and set at the end of ResultEffect.
    /// </summary>
    bool canGoOut = false;
    public Text tTitle;
    public Text tTimeTitle;
    public Text tGoldTile;
    public Text tBossTitle;
    public Text tTotalGoldTitle;
    public GameObject bBonus;
    public ButtonX2 buttonX2;

    private void InitText()
    {
        tTitle.text = LanguageManager.GetText(LanguageKey.popup_defeat);
        tTimeTitle.text = LanguageManager.GetText(LanguageKey.msg_time);
        tGoldTile.text = LanguageManager.GetText (LanguageKey.msg_gold);
        tBossTitle.text = LanguageManager.GetText(LanguageKey.msg_boss_kill);
        tTotalGoldTitle.text = LanguageManager.GetText(LanguageKey.msg_total_gold);
    }
    void OnDisable ()
    {
        bBonus.SetActive(false);
        buttonX2.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        InitText();
        SUGame.Get<SUAnalytics>().LevelFailed(GameManager.currentLevel);
        canGoOut = false;
        SoundManager.instance.StopMusic();
        SoundManager.instance.PlaySoundOnly(AudioClipType.DEFEAT_2);
        PlayerController.Instance.StopSlowMotionEffect();
        // The rows start hidden, and SetText turns each one back on.
        tTime.transform.parent.gameObject.SetActive(false);
        tGold.transform.parent.gameObject.SetActive(false);
        tBossKill.transform.parent.gameObject.SetActive(false);
        tTotalGold.transform.parent.gameObject.SetActive(false);
        // The coroutine starts before the amounts are set, but it waits a second before reading
        // them.
        StartCoroutine(ResultEffect());
        gold = GameplayControl.instance.totalEnemyKilledInOneLevel;
        totalGold = gold;
        // Each endless boss kill is worth 100 gold.
        bossGold = GameplayControl.instance.endlessBossKilledCount * 100;
        if (GameManager.currentGameMode == GameMode.ENDLESS)
        {
            if (GameplayControl.instance.time > GameManager.dataSave.endlessTime.GetValue())
            {
                GameManager.dataSave.endlessTime = new SafeInt(GameplayControl.instance.time);
                GameManager.SaveData();
            }
            // Example in endless: 40 kills, 3 waves and 2 bosses give 40 + 30 + 200 = 270. In
            // campaign the total stays equal to the kill count, though the boss row is still
            // shown.
            totalGold += 10 * GameplayControl.instance.waveCount + bossGold;
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.ENDLESS_GET_1000_GOLD, totalGold);
        }
        if (GameManager.currentGameMode == GameMode.CAMPAIGN)
        {
            DailyQuestControl.IncreaseQuestValue(IDDailyQuest.CAMPAIN_GET_1000_GOLD, totalGold);
        }
        GameManager.dataSave.coin = GameManager.dataSave.coin + new SafeInt(totalGold);
        GameManager.SaveData();
        if (SUGame.Get<SUAdmob>().isUnityAdsReady)
        {
            // An even split: 0 to 49 shows the bonus button, 50 to 99 the double-gold one.
            int rand = Random.Range(0, 100);
            if (rand < 50)
            {
                bBonus.SetActive(true);
            }
            else
            {
                buttonX2.gameObject.SetActive(true);
                // maxCoin is set before Init, so both the label and the later Reward use this
                // run's total, which pays it a second time.
                buttonX2.maxCoin = totalGold;
                buttonX2.Init();
            }
        }
        
    }

    IEnumerator ResultEffect()
    {
        yield return new WaitForSeconds(1f);
        SetText(tTime, GameplayControl.instance.time);
        yield return new WaitForSeconds(0.1f);
        SetText(tGold, gold);
        yield return new WaitForSeconds(0.1f);
        SetText(tBossKill, bossGold);
        yield return new WaitForSeconds(0.1f);
        SetText(tTotalGold, totalGold);
        GameManager.CreateRewardEffect(totalGold <= 5 ? totalGold : 5, tTotalGold.transform.position, GameDefine.instance.sprCoin, totalGold, false);
        canGoOut = true;
    }

    /// <summary>
    /// Shows the row and writes the value. The text is then shifted one unit left and one up and
    /// tweened back over 0.2 s, and SetUpdate(true) lets the tween run whatever Time.timeScale is.
    /// </summary>
    void SetText(Text text, int value)
    {
        text.transform.parent.gameObject.SetActive(true);
        text.text = value.ToString();
        Vector3 oldPos = text.transform.position;
        text.transform.position = text.transform.position - new Vector3(1, -1, 0);
        text.transform.DOMove(oldPos, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
    }
    public void GotoMenu()
    {
        if (!canGoOut) return;
        // The interstitial is skipped on levels flagged for the rate popup.
        if (!GameManager.isLevelShowRatePopup)
            SUGame.Get<SUAdmob>().ShowIads();
        gameObject.SetActive(false);
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        GameplayPopupControl.instance.GotoMenu();
    }
    public void Upgrade()
    {
        if (!canGoOut) return;
        gameObject.SetActive(false);
        // Gameplay coroutines and invokes are stopped before leaving for the menu.
        GameplayControl.instance.StopAllCoroutines();
        GameplayControl.instance.CancelAllInvokeMethod();
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        WindowManager.OpenWindow(GameWindow.GW_MENU);
        PopupManager.instance.ShowPopup(PopupName.POPUP_UPGRADE_SHIP, 1f);

    }
    public void Replay()
    {
        if (!canGoOut) return;
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        switch (GameManager.currentGameMode)
        {
            case GameMode.CAMPAIGN:
            case GameMode.ENDLESS:
                // Replay in campaign or endless goes through the level popup only when the current
                // level is not above levelMax. Otherwise the click just plays a sound.
                if (GameManager.currentLevel <= GameManager.dataSave.levelMax.GetValue())
                {
                    PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                    if (!GameManager.isLevelShowRatePopup)
                        SUGame.Get<SUAdmob>().ShowIads();
                    PopupManager.instance.ShowPopup(PopupName.POPUP_LEVEL, 0.7f);
                }
                break;
            // Boss mode hides both boss HP bars and restarts right away.
            case GameMode.BOSS:
                GameDefine.instance.bossHpBar.gameObject.SetActive(false);
                GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
                PopupManager.instance.HidePopup(PopupName.POPUP_LOSE);
                WindowManager.OpenWindow(GameWindow.GW_PLAY);
                GameplayControl.instance.StartNewGame();
                break;
        }
        
    }
  
}
