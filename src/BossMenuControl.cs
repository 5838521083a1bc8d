/*
 * Drives the boss selection menu, showing one boss at a time by index bossLevel. Next and Back
 * change the index, slide the boss animation in, and rebuild every label, star, button tint and
 * claim state through Init. Init reads static boss data from GameManager.bossInfo and progress
 * from GameManager.dataSave, using bossLevel as the index into both. Play starts a fight only if
 * the same unlock rule Init shows is met. Claim pays the reward once, then saves.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossMenuControl : MonoBehaviour
{
    /// <summary>
    /// Index shared by GameDefine.instance.listBossPrefap, GameManager.bossInfo.bossInfo and
    /// GameManager.dataSave.listBossSaveData; it is not reset in OnEnable, so reopening the menu
    /// returns to the last boss viewed.
    /// </summary>
    private int bossLevel;
    private string bossName = "Marucdit";
    public Text tLevel;
    public Text tBossName;
    public Text tRewardValue;
    public List<Text> listCrystalDropText;
    public List<Text> listCystalDropPercentText;

    public SkeletonAnimation ani;
    public SkeletonGraphic aniUi;
    private SkeletonRenderer skeletonRenderer;

    public Button bNext;
    public Button bBack;
    public Button bClaim;
    public Button bEasy;
    public Button bMedium;
    public Button bHard;
    public List<Image> listStar;
    public Image iRewardIcon;
    public GameObject claimGroup;

    public Sprite star0;
    public Sprite star1;

    private Material easyMat;
    private Material mediumMat;
    private Material hardMat;
    private Material bClaimMat;

    public Text tClaim;
    public Text tDrop;
    public Text tEasy;
    public Text tMedium;
    public Text tHard;

    private void InitText()
    {
        tClaim.text = LanguageManager.GetText(LanguageKey.btn_claim);
        tEasy.text = LanguageManager.GetText(LanguageKey.btn_easy);
        tMedium.text= LanguageManager.GetText(LanguageKey.btn_medium);
        tHard.text = LanguageManager.GetText(LanguageKey.btn_hard);
    }

    /// <summary>
    /// Each button gets its own copy of its material, so the _EffectAmount value set in Init
    /// changes only that button and not every image sharing the original material.
    /// </summary>
    private void Awake()
    {
        easyMat = Instantiate(bEasy.image.material);
        bEasy.image.material = easyMat;
        mediumMat = Instantiate(bMedium.image.material);
        bMedium.image.material = mediumMat;
        hardMat = Instantiate(bHard.image.material);
        bHard.image.material = hardMat;
        bClaimMat = Instantiate(bClaim.image.material);
        bClaim.image.material = bClaimMat;
    }

    private void OnEnable()
    {
        Init();
        InitText();
    }

    /// <summary>
    /// Initialize(true) rebuilds the UI skeleton so the newly assigned asset takes effect.
    /// </summary>
    public void ChangeDataAsset(SkeletonDataAsset skeleton)
    {
        aniUi.skeletonDataAsset = skeleton;
        aniUi.Initialize(true);
    }

    void Init()
    {
        // Next is hidden on the last prefab and Back on the first, matching the bounds that
        // NextBoss and BackBoss check.
        bNext.gameObject.SetActive(bossLevel >= GameDefine.instance.listBossPrefap.Count - 1 ? false : true);
        bBack.gameObject.SetActive(bossLevel > 0 ? true : false);
        tLevel.text = LanguageManager.GetText(LanguageKey.title_level) + " " + (bossLevel + 1).ToString();
        tBossName.text = GameManager.bossInfo.bossInfo[bossLevel].bossName;

        var boss = GameDefine.instance.listBossPrefap[bossLevel].GetComponent<SkeletonAnimation>();
        ChangeDataAsset(boss.skeletonDataAsset);

        listCrystalDropText[0].text = GameManager.dataSave.listBossSaveData[bossLevel].easyCrystalDropCount + "/" + GameManager.bossInfo.bossInfo[bossLevel].easyMax;
        listCrystalDropText[1].text = GameManager.dataSave.listBossSaveData[bossLevel].mediumCrystalDropCount + "/" + GameManager.bossInfo.bossInfo[bossLevel].mediumMax;
        listCrystalDropText[2].text = GameManager.dataSave.listBossSaveData[bossLevel].hardCrystalDropCount + "/" + GameManager.bossInfo.bossInfo[bossLevel].hardMax;

        listCystalDropPercentText[0].text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}",GameManager.bossInfo.bossInfo[bossLevel].easyCrystalDropPercent.ToString());
        listCystalDropPercentText[1].text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}",GameManager.bossInfo.bossInfo[bossLevel].mediumCrystalDropPercent.ToString());
        listCystalDropPercentText[2].text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}",GameManager.bossInfo.bossInfo[bossLevel].hardCrystalDropPercent.ToString());
        tRewardValue.text = GameManager.bossInfo.bossInfo[bossLevel].rewardValue.ToString();
        iRewardIcon.sprite = GameManager.PackItemTypeToSprite(GameManager.bossInfo.bossInfo[bossLevel].rewardItemType);
        iRewardIcon.SetNativeSize();
        // Keeps the icon's aspect ratio at a fixed width of 62: a native size of 124x62 gives w2h
        // 2 and a final size of 62x31.
        float w2h = iRewardIcon.rectTransform.sizeDelta.x / iRewardIcon.rectTransform.sizeDelta.y;
        iRewardIcon.rectTransform.sizeDelta = new Vector2(62, 62 / w2h);
        // Fills stars from the left: with star 2, the first two images show star1 and the third
        // shows star0.
        for (int i = 0; i < 3; i++)
        {
            if (i < GameManager.dataSave.listBossSaveData[bossLevel].star)
                listStar[i].sprite = star1;
            else
                listStar[i].sprite = star0;
        }
        int difficult = 0;
        // A boss counts as unlocked once levelMax exceeds four times its level number: boss index
        // 0 needs levelMax 5 or more, and index 1 needs 9 or more.
        if (GameManager.dataSave.levelMax.GetValue() > 4 * (bossLevel + 1))
        {
            // difficult is the number of buttons that Play would accept: star 0 enables easy, star
            // 1 adds medium, and star 2 or more enables all three.
            difficult = GameManager.dataSave.listBossSaveData[bossLevel].star + 1;
        }
        else
            difficult = 0;

        // A button gets _EffectAmount 0 when Play would accept its difficulty and 1 otherwise, so
        // all three are 1 while the boss is locked.
        switch (difficult)
        {
            case 0:
                {
                    bEasy.image.materialForRendering.SetFloat("_EffectAmount", 1);
                    bMedium.image.materialForRendering.SetFloat("_EffectAmount", 1);
                    bHard.image.materialForRendering.SetFloat("_EffectAmount", 1);
                }
                break;
            case 1:
                {
                    bEasy.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bMedium.image.materialForRendering.SetFloat("_EffectAmount", 1);
                    bHard.image.materialForRendering.SetFloat("_EffectAmount", 1);
                }
                break;
            case 2:
                {
                    bEasy.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bMedium.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bHard.image.materialForRendering.SetFloat("_EffectAmount", 1);
                }
                break;
            case 3:
                {
                    bEasy.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bMedium.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bHard.image.materialForRendering.SetFloat("_EffectAmount", 0);
                }
                break;
            default:
                {
                    bEasy.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bMedium.image.materialForRendering.SetFloat("_EffectAmount", 0);
                    bHard.image.materialForRendering.SetFloat("_EffectAmount", 0);
                }
                break;
        }
        // A locked boss is drawn fully black; an unlocked one keeps its normal colors.
        if (difficult == 0)
            aniUi.color = new Color(0, 0, 0, 1);
        else
            aniUi.color = new Color(1, 1, 1, 1);

        // The claim area stays visible but unclaimable with no stars, becomes claimable after at
        // least one star until claimed, and is hidden once claimed.
        if (GameManager.dataSave.listBossSaveData[bossLevel].star == 0)
        {
            claimGroup.SetActive(true);
            bClaim.image.materialForRendering.SetFloat("_EffectAmount", 1);
            canClaim = false;
        }
        else
        {
            if (!GameManager.dataSave.listBossSaveData[bossLevel].claimed)
            {
                claimGroup.SetActive(true);
                bClaim.image.materialForRendering.SetFloat("_EffectAmount", 0);
                canClaim = true;

            }
            else
                claimGroup.SetActive(false);
        }
    }

    /// <summary>
    /// The "abc" id tags the slide tween so NextBoss and BackBoss can kill an unfinished slide
    /// before starting a new one, which keeps rapid clicks from stacking tweens.
    /// </summary>
    private int aniUiTweenId;
    public void NextBoss()
    {
        if (bossLevel < GameDefine.instance.listBossPrefap.Count - 1)
        {
            DOTween.Kill("abc");
            // The boss starts 360 units to the right and slides to 0 over 0.2 seconds; BackBoss
            // mirrors this from the left.
            aniUi.rectTransform.anchoredPosition = new Vector2(360,aniUi.rectTransform.anchoredPosition.y);
            aniUi.rectTransform.DOLocalMoveX(0, 0.2f).SetId("abc");
            bossLevel++;
            Init();
        }
    }

    public void BackBoss()
    {
        if (bossLevel > 0)
        {
            DOTween.Kill("abc");
            aniUi.rectTransform.anchoredPosition = new Vector2(-360, aniUi.rectTransform.anchoredPosition.y);
            aniUi.rectTransform.DOLocalMoveX(0, 0.2f).SetId("abc");
            bossLevel--;
            Init();
        }
    }

    /// <summary>
    /// Set only by Init, so Claim trusts the state computed at the last refresh.
    /// </summary>
    private bool canClaim = false;
    /// <summary>
    /// difficult 1, 2 and 3 need at least 0, 1 and 2 stars on this boss, and the boss must be
    /// unlocked by the same levelMax rule used in Init. The fight runs as campaign level
    /// 4*(bossLevel+1), for example level 8 for index 1.
    /// </summary>
    public void Play(int difficult)
    {
        SoundManager.instance.PlaySound(AudioClipType.CLICK);
        if (GameManager.dataSave.levelMax.GetValue() > 4 * (bossLevel + 1) && GameManager.dataSave.listBossSaveData[bossLevel].star >= difficult - 1)
        {
            GameManager.difficultLevelCampaign = difficult;
            GameManager.currentLevel = 4 * (bossLevel + 1);
            WindowManager.OpenWindow("GamePlay");
        }
    }

    public void Claim()
    {
        if (canClaim)
        {
            int value = GameManager.bossInfo.bossInfo[bossLevel].rewardValue;
            PackItemType type = GameManager.bossInfo.bossInfo[bossLevel].rewardItemType;
            Sprite sprite = GameManager.PackItemTypeToSprite(GameManager.bossInfo.bossInfo[bossLevel].rewardItemType);
            // At most five effect items fly out: a value of 20 shows five, while the full 20 is
            // still passed along.
            GameManager.CreateRewardEffect(value <= 5 ? value : 5, iRewardIcon.transform.position, sprite, value,true);
            switch (type)
            {
                case PackItemType.Coin:
                    GameManager.dataSave.coin += new SafeInt(value);
                    break;

                case PackItemType.Crystal:
                    GameManager.dataSave.crystal += new SafeInt(value);
                    break;

                case PackItemType.ChestEpic:
                    GameManager.dataSave.chestEpicCount += new SafeInt(value);
                    break;

                case PackItemType.ChestNormal:
                    GameManager.dataSave.chestNormalCount += new SafeInt(value);
                    break;
            }
            // Marking the reward claimed before Init makes the refresh hide the claim group and
            // clear canClaim; SaveData then persists both the new balance and the flag.
            GameManager.dataSave.listBossSaveData[bossLevel].claimed = true;

            Init();
            GameManager.SaveData();
        }
    }
}
