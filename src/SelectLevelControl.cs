/*
 * Controls the level-select screen with campaign, endless and boss tabs. Enabling the screen
 * localizes the tabs and switches music to the home track. It then shows the UI for
 * GameManager.currentGameMode and can open the level popup after a short delay. Start joins the
 * level buttons with lines and aims the drag camera at the highest reached level, and Update
 * scrolls the line texture.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static SelectLevelControl instance;
    List<LevelButton> listLevelButton;
    public GameObject levelButtonGroup;

    public CameraDrag cameraDrag;
    public Text tTotalStar;

    public GameObject endlessUI;
    public GameObject bossUI;

    public Sprite sprTab, sprTabHighlight;
    public List<Button> listTabButton;

    public Text tTabCampaign, tTabEndless, tTabBoss;

    IEnumerator ShowPopupLevelCrt;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        tTabCampaign.text = LanguageManager.GetText(LanguageKey.btn_campaign);
        tTabEndless.text = LanguageManager.GetText(LanguageKey.btn_endless);
        tTabBoss.text = LanguageManager.GetText(LanguageKey.btn_boss);

        if (SoundManager.instance != null)
        {
            SoundManager.instance.StopSound();
            // The home track restarts only when no music is playing or a different clip is
            // playing, so reopening the screen does not restart it.
            if (!SoundManager.instance.AS_MUSIC.isPlaying)
            {
                SoundManager.instance.PlayMusic(AudioClipType.HOME_2);
            }
            else if (SoundManager.instance.AS_MUSIC.clip != SoundManager.instance.GetMusicClip(AudioClipType.HOME_2))
            {
                SoundManager.instance.PlayMusic(AudioClipType.HOME_2);
            }
        }
        GameDefine.instance.topBar.SetActive(true);
        tTotalStar.text = GameManager.GetTotalStar(1, GameManager.dataSave.levelMax.GetValue()).ToString();

        ShowGameModeUI((int)GameManager.currentGameMode);

        if (GameManager.isAutoShowPopupLevel)
        {
            // Stops any pending popup coroutine so repeated enables do not open the level popup
            // twice.
            if (ShowPopupLevelCrt != null)
                StopCoroutine(ShowPopupLevelCrt);
            GameManager.isAutoShowPopupLevel = false;
            ShowPopupLevelCrt = ShowPopupLevel();
            StartCoroutine(ShowPopupLevelCrt);
        }
    }

    IEnumerator ShowPopupLevel()
    {
        // Back button stays disabled until the popup opens; this code does not re-enable it.
        GameManager.canClickBackButton = false;
        yield return new WaitForSeconds(1f);
        PopupManager.instance.ShowPopup(PopupName.POPUP_LEVEL, 0.7f, 0f);
    }

    private void Start()
    {
        float heightTop = 0, heightBot = 0;
        // Passing true also collects buttons on inactive objects, so the map is built even while
        // the campaign group is hidden.
        levelsButton = levelButtonGroup.GetComponentsInChildren<LevelButton>(true);

        if (levelsButton[0].transform.position.y < heightBot)
            heightBot = levelsButton[0].transform.position.y;
        if (levelsButton[0].level == GameManager.dataSave.levelMax.GetValue())
            cameraDrag.target = new Vector3(0, levelsButton[0].transform.position.y, -10);
        for (int i = 1; i < levelsButton.Length; i++)
        {
            // Each button draws a line to the one before it, so child order defines the path.
            levelsButton[i].CreateLine(levelsButton[i - 1]);

            if (levelsButton[i].transform.position.y > heightTop)
                heightTop = levelsButton[i].transform.position.y;

            // Camera targets the button whose level equals the highest level reached; -10 keeps
            // the camera in front of the 2D scene.
            if (levelsButton[i].level == GameManager.dataSave.levelMax.GetValue())
                cameraDrag.target = new Vector3(0, levelsButton[i].transform.position.y, -10);
        }
        // Camera can drag up to 2 units past the highest button.
        cameraDrag.maxPoint = new Vector3(0, heightTop + 2, 0);
    }

    LevelButton[] levelsButton;
    float lineOffset;
    Vector2 _lineOffsetVector;
    /// <summary>
    /// Tab buttons are highlighted by list index, so their order must match the GameMode enum
    /// values.
    /// </summary>
    public void ShowGameModeUI(int _gameModeId)
    {
        ShowGameModeUI((GameMode)_gameModeId);
        for (int i = 0; i < listTabButton.Count; i++)
        {
            if (i == _gameModeId)
                listTabButton[i].image.sprite = sprTabHighlight;
            else
                listTabButton[i].image.sprite = sprTab;
        }
    }

    /// <summary>
    /// Adds frame time to the texture offset until it reaches 1 and then wraps to 0, so the line
    /// texture scrolls in a loop. It changes a shared material, so every object using it scrolls
    /// too.
    /// </summary>
    public void UpdateLineOffset()
    {
        if (lineOffset < 1f)
        {
            lineOffset += Time.deltaTime;
            _lineOffsetVector.Set(lineOffset, 0f);
            GameDefine.instance.levelLineMaterial.SetTextureOffset("_MainTex", _lineOffsetVector);
        }
        else
            lineOffset = 0f;
    }

    private void Update()
    {
        UpdateLineOffset();
    }

    /// <summary>
    /// Shows one mode panel and hides the others, then stores the mode so the next enable restores
    /// the same tab. A value outside the three cases changes no panel but is still stored.
    /// </summary>
    public void ShowGameModeUI(GameMode _gameMode)
    {
        switch (_gameMode)
        {
            case GameMode.CAMPAIGN:
                bossUI.SetActive(false);
                endlessUI.SetActive(false);
                levelButtonGroup.SetActive(true);
                break;
            case GameMode.ENDLESS:
                bossUI.SetActive(false);
                endlessUI.SetActive(true);
                levelButtonGroup.SetActive(false);
                break;
            case GameMode.BOSS:
                bossUI.SetActive(true);
                endlessUI.SetActive(false);
                levelButtonGroup.SetActive(false);
                break;
        }
        GameManager.currentGameMode = _gameMode;
    }
}
