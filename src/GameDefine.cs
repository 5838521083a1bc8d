/*
 * Holds scene-wide references (prefabs, sprites, UI images, windows, ship and enemy data) for
 * other code to read through a static instance, and handles startup. Awake caps the screen
 * resolution width, publishes the instance, loads saved data, boss info and level definitions,
 * counts the launch and saves, then sizes the camera. Start applies the stored sound and music
 * settings. Data is saved again on quit and pause, and SavePref batches PlayerPrefs writes behind
 * a short, restartable delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class GameDefine : MonoBehaviour
{
    public string fanpageUrl = "https://www.facebook.com/examplegamepage/";
    public GameObject rocketHitEnemyEffectPrefap;
    public Sprite sprWhite;
    public Sprite sprBlack;
    public Sprite removeAdsIcon;
    public List<Sprite> listAchievementIconSpr;
    public GameObject rewardEffectPrefap;
    public List<DailyQuestSaveModule> listAllDailyQuestModule;
    public List<Sprite> listItemsSpr;
    public string password;
    // DEFINE HERE
    public Material levelLineMaterial;
    public List<GameObject> listEnemyPrefaps;
    public List<SkeletonDataAsset> listEnemySkin;
    public List<Sprite> listBonusSprites;
    public List<ShipInfo> listShipInfo;

    // STATIC VALUABLES //
    public static GameDefine instance;
    public GameObject stoneBreackEffectPrefap;
    public GameObject bulletPrefap;
    public GameObject stonePrefap;
    public GameObject enemyDieEffectPrefap;
    public GameObject bonusPrefap;
    public GameObject enemyBulletPrefap;
    public GameObject hitBossEffect;
    public GameObject hitEnemyEffect;
    public List<WindowInfo> listWindow;
    public GameObject topBar;
    public GameObject gameplayPauseButton;
    public Image fadeImage;
    public List<Sprite> listMapLevelButtonSprite;
    public GameObject bullShield9Prefap;
    public Sprite sprCoin;
    public Sprite sprCrystal;
    public Sprite sprChestNormal;
    public Sprite sprChestEpic;
    public Transform bossStartPoint;
    public GameObject bossBulletPrefap;
    public Image bossHpBar;
    public Image bossHpBarValue;
    public Image bossHpBar2;
    public Image bossHpBarValue2;
    public List<GameObject> listBossPrefap;
    public GameObject bossDieEffectPrefap;
    public Sprite defaultBossBulletSpr;
    public Sprite sprItemBgNotUse, sprItemBgUsed, sprItemBgDontHave;
    public Sprite sprSmallSpaceShipBg, sprSmallSpaceShipBgChoosing;
    public GameObject shipExplosionPrefap;
    public Sprite bonusEffectPower, bonusEffectNormal;
    public GameObject enemy10GunPrefap;
    public GameObject starMoveEffectPrefap;

    /// <summary>
    /// Created once and reused by every SavePrefCoroutine run, so repeated saves allocate no new
    /// wait object.
    /// </summary>
    private WaitForSeconds wfs = new WaitForSeconds(0.5f);



    // INIT //
    private void Awake()
    {
        // Screens wider than 720 pixels are scaled down to 720 and narrower ones are set to 480,
        // keeping the aspect ratio; e.g. 1080x1920 becomes 720 by round(720/1080*1920)=1280, and
        // 360x640 becomes 480 by 853.
        float standardWidth = 720f;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        if (screenWidth > standardWidth)
        {
            Screen.SetResolution(720, Mathf.RoundToInt((720f / screenWidth) * screenHeight), false);
        }
        else if (screenWidth < standardWidth)
        {
            Screen.SetResolution(480, Mathf.RoundToInt((480 / screenWidth) * screenHeight), false);
        }
        Application.targetFrameRate = -1;
        // The static instance is set before any data is loaded, and LoadData runs before
        // openGameCount is incremented so the count builds on the saved value.
        instance = this;
        GameManager.LoadData();
        GameManager.LoadBossInfo();
        LoadGameData.LoadLevelDefineData();
        GameManager.dataSave.openGameCount++;
        GameManager.SaveData();

        InitCamera();
    }

    void Start()
    {
        if (SUGame.Get<SUAnalytics>() != null)
        {
            SUGame.Get<SUAnalytics>().LastLogin();
        }
        // A volume above zero turns the channel on; zero turns it off, so this needs
        // SoundManager.instance to exist by Start.
        SoundManager.instance.SetSoundStatus((GameManager.dataSave.soundVolume > 0) ? true : false);
        SoundManager.instance.SetMusicStatus((GameManager.dataSave.musicVolume > 0) ? true : false);
    }

    private void OnApplicationQuit()
    {
        GameManager.SaveData();
    }

    private void OnApplicationPause()
    {
        GameManager.SaveData();
    }

    public void InitCamera()
    {
        // The view width is 6 tiles times 0.5625, or 3.375 units, divided by the aspect ratio; a
        // 1080x1920 camera gives 6.0, raised to the 6.2 minimum, while 720x1600 gives 7.5.
        float tileNumber = 6f;
        float width = 0.5625f * tileNumber;
        float cameraRatio = (float)Camera.main.pixelWidth / Camera.main.pixelHeight;
        float orthoSize = width / cameraRatio;
        if (orthoSize < 6.2f)
        {
            orthoSize = 6.2f;
        }
        Camera.main.orthographicSize = orthoSize;
    }

    IEnumerator savePrefCrt = null;
    /// <summary>
    /// Each call cancels any pending save and starts the delay again, so a burst of calls ends in
    /// one PlayerPrefs.Save half a second after the last call.
    /// </summary>
    public void SavePref()
    {
        if (savePrefCrt != null)
        {
            StopCoroutine(savePrefCrt);
        }
        savePrefCrt = SavePrefCoroutine();
        StartCoroutine(savePrefCrt);
    }

    IEnumerator SavePrefCoroutine()
    {
        yield return wfs;
        PlayerPrefs.Save();
    }
}
