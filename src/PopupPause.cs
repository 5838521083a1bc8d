/*
 * Pause popup that freezes the game while open and shows sound and music toggles bound to
 * SoundManager. It either resumes play or leaves for the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupPause : MonoBehaviour {

    public Toggle tgSound;
    public Toggle tgMusic;
    public Text tTitle;
    public Text tSound;
    public Text tMusic;
    public Text tResumeGame;
    public Text tMainMenu;
    void InitText()
    {
        tTitle.text = LanguageManager.GetText(LanguageKey.msg_pause);
        tSound.text = LanguageManager.GetText(LanguageKey.setting_sound);
        tMusic.text = LanguageManager.GetText(LanguageKey.setting_music);
        tResumeGame.text =  LanguageManager.GetText(LanguageKey.btn_resume);
        tMainMenu.text = LanguageManager.GetText(LanguageKey.title_main_menu);
    }

    void Awake ()
    {
        
        // The listeners are added in Awake, which runs once, so reopening the popup does not stack
        // them.
        tgSound.onValueChanged.AddListener(delegate (bool isOn) {
            SoundManager.instance.SetSoundStatus(isOn);
        });
        tgMusic.onValueChanged.AddListener(delegate (bool isOn) {
            SoundManager.instance.SetMusicStatus(isOn);
        });
    }
    void OnEnable ()
    {
        InitText();
        // A saved volume of 0 means off and any other value means on. Setting isOn may raise
        // onValueChanged, which passes the same state back to SoundManager.
        tgSound.isOn = GameManager.dataSave.soundVolume == 0 ? false : true;
        tgMusic.isOn = GameManager.dataSave.musicVolume == 0 ? false : true;
        PlayerController.Instance.StopSlowMotionEffect();
        // Freezes all scaled-time movement until Resume or MainMenu sets the scale back to 1.
        Time.timeScale = 0;
    }
    public void Resume()
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        Time.timeScale = 1;
        GameManager.gameState = GameState.PLAYING;
        GameDefine.instance.gameplayPauseButton.SetActive(true);
        GameDefine.instance.topBar.SetActive(false);
        PopupManager.instance.HidePopup(PopupName.POPUP_PAUSE);
    }
    public void MainMenu()
    {
        GameManager.SaveData();
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        // Time is restored before leaving so the menu does not stay frozen.
        Time.timeScale = 1;
        GameplayControl.instance.StopAllCoroutines();
        GameplayControl.instance.CancelAllInvokeMethod();
        GameplayPopupControl.instance.GotoMenu();
        GameManager.gameState = GameState.SELECT_LEVEL;
    }
}
