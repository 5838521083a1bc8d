/*
 * Drives the in-game HUD and popups: it localizes stat titles whenever enabled, shows a wave name
 * for two seconds, toggles endless-mode life icons and opens the popup that matches
 * GameManager.gameState. Callers must set the game state before calling ShowPopup, as
 * PauseGamePlay does, because the switch reads it to choose the popup. GotoMenu stops
 * GameplayControl's scheduled work and empties the object pools before closing popups and opening
 * the menu window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameplayPopupControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so code reaching it before this component wakes sees null, and a later
    /// instance would overwrite it.
    /// </summary>
    public static GameplayPopupControl instance;
    public Text tWaveName;
    public List<Image> listEndlessModeLife;
    public GameObject saveLifePopup;
    public GameObject losePopup;
    public GameObject winPopup;
    public GameObject pausePopup;
    public Text tScore;
    public Text tTime;
    public Text tLevel;
    public Text tPower;
    public Text tScoreTitle;
    public Text tTimeTitle;
    public Text tLevelTitle;
    public Text tPowerTitle;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        InitText();
    }

    private void InitText()
    {
        tScoreTitle.text = LanguageManager.GetText(LanguageKey.title_score);
        tTimeTitle.text = LanguageManager.GetText(LanguageKey.msg_time);
        tPowerTitle.text = LanguageManager.GetText(LanguageKey.title_power);
    }

    public void PauseGamePlay()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        // Pausing only starts from PLAYING, so a second tap, or a tap while a lose or win popup is
        // showing, only plays the click.
        if (GameManager.gameState == GameState.PLAYING)
        {
            GameManager.gameState = GameState.PAUSING;
            ShowPopup();
        }
    }

    /// <summary>
    /// States other than these four open nothing; lose and win also hide the pause button and bring
    /// the top bar back.
    /// </summary>
    public void ShowPopup()
    {
        switch (GameManager.gameState)
        {
            case GameState.SAVE_LIFE:
                PopupManager.instance.ShowPopup(PopupName.POPUP_SAVE_LIFE, 0.7f, 0f);
                break;
            case GameState.LOSE_POPUP:
                PopupManager.instance.ShowPopup(PopupName.POPUP_LOSE, 0.7f, 0f);
                GameDefine.instance.gameplayPauseButton.SetActive(false);
                GameDefine.instance.topBar.SetActive(true);
                break;
            case GameState.WIN_POPUP:
                PopupManager.instance.ShowPopup(PopupName.POPUP_WIN, 0.7f, 0f);
                GameDefine.instance.gameplayPauseButton.SetActive(false);
                GameDefine.instance.topBar.SetActive(true);
                break;
            case GameState.PAUSING:
                PopupManager.instance.ShowPopup(PopupName.POPUP_PAUSE, 0.7f, 0f);
                break;
        }
    }

    /// <summary>
    /// With five icons and value 3, indices 0 to 2 show and 3 to 4 hide; zero or a negative value
    /// hides every icon, and a value above the count shows them all.
    /// </summary>
    public void UpdateEndlessLife(int value)
    {
        for (int i = 0; i < listEndlessModeLife.Count; ++i)
        {
            if (i < value)
            {
                listEndlessModeLife[i].gameObject.SetActive(true);
            }
            else
            {
                listEndlessModeLife[i].gameObject.SetActive(false);
            }
        }
    }

    public void ShowWaveName(string name)
    {
        tWaveName.text = name;
        tWaveName.gameObject.SetActive(true);
        // A second call within two seconds leaves the first timer pending, so that timer can hide
        // the new name early.
        Invoke("HideWaveName", 2f);
    }

    private void HideWaveName()
    {
        tWaveName.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Hides the name so it is not still visible when the component is enabled again.
        tWaveName.gameObject.SetActive(false);
    }

    public void GotoMenu()
    {
        if (GameplayControl.instance.mainBoss != null)
        {
            Destroy(GameplayControl.instance.mainBoss.gameObject);
        }

        // Stopping coroutines and invokes before the pools are cleared keeps scheduled gameplay
        // steps from running against objects that were just removed.
        GameplayControl.instance.StopAllCoroutines();
        GameplayControl.instance.CancelAllInvokeMethod();
        PoolManager.ClearAll<Stone>();
        PoolManager.ClearAll<Enemy>();
        PoolManager.ClearAll<BulletController>();
        PoolManager.ClearAll<EnemyClearEffect>();
        PoolManager.ClearAll<BonusController>();
        PoolManager.ClearAll<EnemyBullet>();
        PoolManager.ClearAll<BossBullet>();
        PoolManager.ClearAll<BullShield9>();
        GameDefine.instance.bossHpBar.gameObject.SetActive(false);
        GameDefine.instance.bossHpBar2.gameObject.SetActive(false);
        PopupManager.instance.CloseAllShowingPopup();
        WindowManager.OpenWindow(GameWindow.GW_MENU);
    }
}
