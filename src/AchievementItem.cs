/*
 * Fills one achievement row and handles its claim button. Setting id loads saved entry id, picks
 * the matching tier row from GameManager.AchievementDataList, and fills the texts, stars, progress
 * bar, icon and button sprite from them. GetReward pays the tier's crystals, advances the claimed
 * tier count, saves, and re-runs Init shortly after so the row shows the next tier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour {

    #region Score fade in variables

    public Sprite sprButtonClaim, sprButtonClaimGrayScale;

    Color starShowColor = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Unclaimed stars are tinted black but stay fully opaque.
    /// </summary>
    Color starHideColor = new Color(0f, 0f, 0f, 1f);

    MaterialPropertyBlock _propBlock;
    Material mat;
    #endregion

    AchievementModule _aObj;
    public AchievementModule aObj {
        get { return _aObj; }
        set { _aObj = value; }
    }

	int _id;
	public int id{
        get { return _id; }
        // Every assignment reloads the row, even when the same id is set again.
        set {
            _id = value;
            Init();
		}
	}

    bool canReward = false;
    public List<Image> listStars;
	public Image iIcon;
	public Text tAchievementName;
	public Text tAchievementInfo;
	public Text tProgressBarValue;
	public Image iProgressBar;
	public Button bClaim;
	public Text tClaimText;

    // Use this for initialization
    void Awake () {
		

    }

    private void OnEnable()
    {
		// Refreshes on re-enable, but only once Init has already run and set aObj.
		if(_aObj != null)
			Init();
    }

	public void Init(){
		int completedValue = GameManager.dataSave.listAchievement [id].completedValue;
		int levelRewarded = GameManager.dataSave.listAchievement [id].levelRewarded;
		// Clamps to the last tier, so levelRewarded 6 still reads row id*6 + 5.
		int objLevel = levelRewarded <= 5 ? levelRewarded : 5;
		aObj = GameManager.AchievementDataList [id*6 + objLevel];

        // The tier title must be the exact name of a LanguageKey member, or Enum.Parse throws.
        LanguageKey msgKey = (LanguageKey)System.Enum.Parse(typeof(LanguageKey), aObj.title);
        string text = LanguageManager.GetText(msgKey);

		// Puts the target into the localized text, e.g. a target of 50 fills "{0}" with "50".
		text = text.Replace("{0}", aObj.condition.ToString());

		tAchievementInfo.text = text;

		for (int i = 0; i < listStars.Count; i++) {
			// levelRewarded 2 lights the first two stars and darkens the rest.
			if (i < levelRewarded) {
                listStars[i].color = starShowColor;
			} else {
                listStars[i].color = starHideColor;
            }
		}

		// calculate progress bar
		if (completedValue > aObj.condition) {
			// Progress above the target is capped, so 12 against 10 shows "10/10" and a full bar;
			// 7 against 10 shows "7/10" and 0.7.
			tProgressBarValue.text = aObj.condition + "/" + aObj.condition;
			iProgressBar.fillAmount = 1;
		} else {
			tProgressBarValue.text = completedValue + "/" + aObj.condition;
			iProgressBar.fillAmount = (float)completedValue / aObj.condition;
		}

        // Keys not listed below leave the name text as btn_no's text.
        LanguageKey nameKey = LanguageKey.btn_no;
        switch (msgKey)
        {
            case LanguageKey.msg_pass_level:
                nameKey = LanguageKey.title_new_land;
                break;
            case LanguageKey.msg_defeat_boss_easy:
                nameKey = LanguageKey.title_miniboss;
                break;
            case LanguageKey.msg_defeat_boss_medium:
                nameKey = LanguageKey.title_boss_slayer;
                break;
            case LanguageKey.msg_defeat_boss_hard:
                nameKey = LanguageKey.title_gian_buster;
                break;
            case LanguageKey.msg_get_victory_campaign:
                nameKey = LanguageKey.title_ad_victoriam;
                break;
            case LanguageKey.msg_play_endless:
                nameKey = LanguageKey.title_cant_stop;
                break;
            case LanguageKey.msg_play_pvp:
                nameKey = LanguageKey.title_duelist;
                break;
            case LanguageKey.msg_pass_wave_campaign:
                nameKey = LanguageKey.title_wave_rider;
                break;
            case LanguageKey.msg_kill_aliens:
                nameKey = LanguageKey.title_exterminator;
                break;
            case LanguageKey.msg_kill_boss:
                nameKey = LanguageKey.title_annihilator;
                break;
            case LanguageKey.msg_use_booster:
                nameKey = LanguageKey.title_addicted;
                break;
            case LanguageKey.msg_upgrade:
                nameKey = LanguageKey.title_upgrade;
                break;
            case LanguageKey.msg_roll_lucky:
                nameKey = LanguageKey.title_lucky_today;
                break;
            case LanguageKey.msg_maximum_wave_passed:
                nameKey = LanguageKey.title_everyday;
                break;
        }

		tAchievementName.text = LanguageManager.GetText(nameKey);

		tClaimText.text = aObj.rewardCount.ToString();

		// The grey sprite marks a tier that CheckAchievementReward says cannot be claimed yet;
		// GetReward checks the same flag.
		canReward = GameManager.CheckAchievementReward (id);
		bClaim.image.sprite = canReward ? sprButtonClaim : sprButtonClaimGrayScale;

		// Rows whose id has no icon sprite keep their current image.
		if(id < GameDefine.instance.listAchievementIconSpr.Count)
		{
			iIcon.sprite = GameDefine.instance.listAchievementIconSpr [id];
			iIcon.SetNativeSize ();
		}
	}

	// Update is called once per frame
	void Update () {
        // The A and B keys set the shader property _EffectAmount to 1 or 0 on the button's
        // rendering material.
        if(Input.GetKeyDown(KeyCode.A))
        {
            bClaim.image.materialForRendering.SetFloat("_EffectAmount", 1);
        }
        if(Input.GetKeyDown(KeyCode.B))
        {
            bClaim.image.materialForRendering.SetFloat("_EffectAmount", 0);
        }
    }

	public void GetReward(){
		if (canReward) {
			// A second tap before the delayed Init pays nothing.
			canReward = false;
			GameManager.dataSave.crystal = GameManager.dataSave.crystal + new SafeInt(aObj.rewardCount);
            GameManager.CreateRewardEffect (aObj.rewardCount, bClaim.transform.position,GameDefine.instance.sprCrystal, aObj.rewardCount, true);
			// Moves to the next tier; Init clamps it to the last one after all six.
			GameManager.dataSave.listAchievement [id].levelRewarded++;
			// Saves the new crystal total and tier before the row reloads.
			GameManager.SaveData();
			// The 0.1 second delay lets the reward effect start before Init reloads the texts,
			// stars and claim state for the new tier.
			Invoke ("Init", 0.1f);
            MenuControl.instance.InitUINotify();
        }
	}
}
