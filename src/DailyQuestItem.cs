/*
 * Shows one daily quest row. Assigning dailyQuestModule sets the id, which writes the description
 * from a per-id table, and then recomputes the progress bar and the button state. canGetReward is
 * 0 while the quest is in progress, 1 when the target is reached but not yet claimed, and 2 once
 * it is claimed. A click in state 1 marks the save entry completed and pays coins. A click in
 * state 0 opens the mode, window or popup that advances the quest and closes the quest popup.
 * Every click then recomputes the state and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestItem: MonoBehaviour {

	public Text tInfo;
	public Text tButtonGo;
	public Text tCoinRewardValue;
	public Image iProgressBarValue;
	public Image iCoin;
	public Button bGo;
	public int stt;

	IDDailyQuest _idDailyQuest;
	DailyQuestSaveModule _dailyQuestModule;
	TypeDailyQuest typeQuest;
	int _canGetReward;
	Color cCanGetReward = new Color(1f, 1f, 1f);
	Color cCanNotGetReward = new Color(0.6f,0.6f,0.6f,1f);
	/// <summary>
	/// Coins paid for claiming any single quest, the same amount for every quest.
	/// </summary>
	int coinReward = 500;
	/// <summary>
	/// Stores the module before setting the id, because UpdateProgressBar reads it; the id setter
	/// rewrites the description before the state is computed.
	/// </summary>
	public DailyQuestSaveModule dailyQuestModule
	{
		set {
			_dailyQuestModule = value;
			this.idDailyQuest = value.id;
			UpdateProgressBar();
		}
		get {
			return _dailyQuestModule;
		}
	}

	/// <summary>
	/// 0 shows the go label, 1 shows claim, and 2 shows done in gray. Any other value is stored but
	/// leaves the button as it was.
	/// </summary>
	public int canGetReward
	{
		set {
			_canGetReward = value;
			switch(value)
			{
			case 0:
				bGo.image.color = cCanGetReward;
				tButtonGo.text = LanguageManager.GetText (LanguageKey.msg_go);
				break;
			case 1:
				bGo.image.color = cCanGetReward;
				tButtonGo.text = LanguageManager.GetText (LanguageKey.btn_claim);
				break;
			case 2:
				bGo.image.color = cCanNotGetReward;
				tButtonGo.text = LanguageManager.GetText (LanguageKey.btn_done);
				break;
			}
		}
		get{ return _canGetReward;}
	}

	void UpdateProgressBar()
	{
		// Casts to float first so that, for example, 600 of 1000 gives 0.6 rather than integer 0.
		iProgressBarValue.fillAmount =(float) dailyQuestModule.value / dailyQuestModule.valueNeed;
		// Reaching the target gives 1 until the save entry is marked completed, and 2 after that.
		// Anything below the target gives 0.
		if(dailyQuestModule.value >= dailyQuestModule.valueNeed)
		{
			if (dailyQuestModule.isCompleted == false)
				canGetReward = 1;
			else
				canGetReward = 2;
		}else{
			canGetReward = 0;
		}
	}

	/// <summary>
	/// Picks the localized description and target count for the current id, then puts the count
	/// into the "{0}" placeholder; for example, CAMPAIN_PASS_30_WAVE shows 30. The shown count
	/// comes from this table, not from valueNeed. An id with no case leaves the text empty.
	/// </summary>
	void InitDailtQuest()
	{
		
		string info = string.Empty;
		int targetCount = 0;
		switch(idDailyQuest)
		{
		case IDDailyQuest.BOSS_DEFEAT_1_BOSS_HARD:
			info = LanguageManager.GetText(LanguageKey.msg_defeat_boss_hard);
			typeQuest = TypeDailyQuest.BOSS;
			targetCount = 1;
			break;
		case IDDailyQuest.BOSS_DEFEAT_2_BOSS_MEDIUM:
			typeQuest = TypeDailyQuest.BOSS;
			info = LanguageManager.GetText(LanguageKey.msg_defeat_boss_medium);
			targetCount = 2;
			break;
		case IDDailyQuest.BOSS_DEFEAT_3_BOSS_EASY:
			typeQuest = TypeDailyQuest.BOSS;
			info = LanguageManager.GetText(LanguageKey.msg_defeat_boss_easy);
			targetCount = 3;
			break;
		case IDDailyQuest.BOSS_GET_1000_GOLD:
			typeQuest = TypeDailyQuest.BOSS;
			info = LanguageManager.GetText(LanguageKey.msg_bonus_gold_boss_kille);
			targetCount = 1000;
			break;
		case IDDailyQuest.CAMPAIN_GET_1000_GOLD:
			typeQuest = TypeDailyQuest.CAMPAIN;
			info = LanguageManager.GetText(LanguageKey.msg_earn_gold_campaign);
			targetCount = 1000;
			break;
		case IDDailyQuest.CAMPAIN_GET_VICTORY_2_TIME:
			typeQuest = TypeDailyQuest.CAMPAIN;
			info = LanguageManager.GetText(LanguageKey.msg_get_victory_campaign);
			targetCount = 2;
			break;
		case IDDailyQuest.CAMPAIN_KILL_1000_ALIEN:
			typeQuest = TypeDailyQuest.CAMPAIN;
			info = LanguageManager.GetText(LanguageKey.msg_kill_aliens);
			targetCount = 1000;
			break;
		case IDDailyQuest.CAMPAIN_PASS_30_WAVE:
			typeQuest = TypeDailyQuest.CAMPAIN;
			info = LanguageManager.GetText(LanguageKey.msg_pass_wave_campaign);
			targetCount = 30;
			break;
		case IDDailyQuest.ENDLESS_GET_1000_GOLD:
			typeQuest = TypeDailyQuest.ENDLESS;
			info = LanguageManager.GetText(LanguageKey.msg_earn_gold_endless);
			targetCount = 1000;
			break;
		case IDDailyQuest.ENDLESS_KILL_5_BOSSES:
			typeQuest = TypeDailyQuest.ENDLESS;
			info = LanguageManager.GetText(LanguageKey.msg_kill_boss_endless);
			targetCount = 5;
			break;
		case IDDailyQuest.ENDLESS_PLAY_2_TIME:
			typeQuest = TypeDailyQuest.ENDLESS;
			info = LanguageManager.GetText(LanguageKey.msg_play_endless);
			targetCount = 2;
			break;
		case IDDailyQuest.OTHER_ROLL_SPIN_2_TIMES:
			typeQuest = TypeDailyQuest.OTHER;
			info = LanguageManager.GetText(LanguageKey.msg_roll_lucky);
			targetCount = 2;
			break;
		case IDDailyQuest.OTHER_UPGRADE_SPACESHIP_1_TIME:
			typeQuest = TypeDailyQuest.OTHER;
			info = LanguageManager.GetText(LanguageKey.msg_upgrade);
			targetCount = 1;
			break;
		case IDDailyQuest.OTHER_USE_3_BOOSTERS:
			typeQuest = TypeDailyQuest.OTHER;
			info = LanguageManager.GetText(LanguageKey.msg_use_booster);
			targetCount = 3;
			break;
		case IDDailyQuest.SOCIAL_GO_FANPAGE:
			typeQuest = TypeDailyQuest.SOCIAL;
			info = LanguageManager.GetText(LanguageKey.msg_go_to_fan_page);
			targetCount = 1;
			break;
		case IDDailyQuest.SOCIAL_INVITE_FRIEND:
			typeQuest = TypeDailyQuest.SOCIAL;
			info = LanguageManager.GetText(LanguageKey.msg_invite_friends_by_facebook);
			targetCount = 1;
			break;
		case IDDailyQuest.SOCIAL_WATCH_VIDEO:
			typeQuest = TypeDailyQuest.SOCIAL;
			info = LanguageManager.GetText(LanguageKey.msg_watch_video);
			targetCount = 1;
			break;
		}
		info = info.Replace("{0}", targetCount.ToString());
		tInfo.text = info;
	}

	public IDDailyQuest idDailyQuest
	{
		set
		{
			_idDailyQuest = value;
			// Every assignment rebuilds the description text.
			InitDailtQuest ();
		}
		get{
			return _idDailyQuest;
		}
	}

	void Awake()
	{
		bGo.onClick.AddListener (bGoClick);
	}

	void OnEnable()
	{
		// Until a module is assigned there is nothing to show, so the refresh is skipped.
		if (dailyQuestModule != null) {
			UpdateProgressBar ();
			InitDailtQuest ();
		}
	}

	void bGoClick()
	{
		// State 1 marks the save entry completed and adds coinReward coins; the UpdateProgressBar
		// call at the end then moves the item to state 2.
		if (canGetReward == 1) {
			SoundManager.instance.PlaySound(AudioClipType.CLICK);
			dailyQuestModule.isCompleted = true;
			GameManager.dataSave.coin = new SafeInt (GameManager.dataSave.coin.GetValue () + coinReward);
			GameManager.CreateRewardEffect (5, bGo.transform.position, GameDefine.instance.sprCoin,coinReward);
			MenuControl.instance.InitUINotify ();
		} else if (canGetReward == 0) {
			switch (idDailyQuest) 
			{
			case IDDailyQuest.BOSS_GET_1000_GOLD:
			case IDDailyQuest.BOSS_DEFEAT_3_BOSS_EASY:
			case IDDailyQuest.BOSS_DEFEAT_2_BOSS_MEDIUM:
			case IDDailyQuest.BOSS_DEFEAT_1_BOSS_HARD:
				GameManager.currentGameMode = GameMode.BOSS;
				WindowManager.OpenWindow (GameWindow.GW_SELECT_LEVEL);
				break;
			case IDDailyQuest.CAMPAIN_GET_1000_GOLD:
			case IDDailyQuest.CAMPAIN_GET_VICTORY_2_TIME:
			case IDDailyQuest.CAMPAIN_PASS_30_WAVE:
			case IDDailyQuest.CAMPAIN_KILL_1000_ALIEN:
				GameManager.currentGameMode = GameMode.CAMPAIGN;
				WindowManager.OpenWindow (GameWindow.GW_SELECT_LEVEL);
				break;
			case IDDailyQuest.ENDLESS_GET_1000_GOLD:
			case IDDailyQuest.ENDLESS_PLAY_2_TIME:
			case IDDailyQuest.ENDLESS_KILL_5_BOSSES:
				GameManager.currentGameMode = GameMode.ENDLESS;
				WindowManager.OpenWindow (GameWindow.GW_SELECT_LEVEL);
				break;
			case IDDailyQuest.OTHER_ROLL_SPIN_2_TIMES:
				PopupManager.instance.ShowPopup (PopupName.POPUP_SPIN_CHEST,1);
				break;
			case IDDailyQuest.OTHER_UPGRADE_SPACESHIP_1_TIME:
				PopupManager.instance.ShowPopup (PopupName.POPUP_UPGRADE_SHIP,1);
				break;
			case IDDailyQuest.OTHER_USE_3_BOOSTERS:
				WindowManager.OpenWindow (GameWindow.GW_SELECT_LEVEL);
				break;
			case IDDailyQuest.SOCIAL_GO_FANPAGE:
				PopupManager.instance.ShowPopup (PopupName.POPUP_OTHER,1);
				break;
			case IDDailyQuest.SOCIAL_INVITE_FRIEND:
				PopupManager.instance.ShowPopup (PopupName.POPUP_OTHER,1);
				break;
			case IDDailyQuest.SOCIAL_WATCH_VIDEO:
				// When an ad is ready, progress is set to valueNeed right after the show call, so
				// the UpdateProgressBar below makes the item claimable. Otherwise only a notice is
				// shown.
				if (SUGame.Get<SUAdmob> ().isUnityAdsReady) {
					SUGame.Get<SUAnalytics> ().FreeBooster ("Daily_Quest");
					SUGame.Get<SUAdmob> ().ShowUnityAds (RewardVideoType.Noone);
					dailyQuestModule.value = dailyQuestModule.valueNeed;
				} else {
					GameManager.ShowNotify (LanguageKey.msg_no_video_show, "Caution");
				}
				break;
			}
			// Runs for every state-0 route, including the video case whether or not an ad was
			// ready.
			PopupManager.instance.HidePopup (PopupName.POPUP_QUEST);
		}
		// Recomputes the state from the save entry after any change above, then saves even if
		// nothing changed.
		UpdateProgressBar ();
		GameManager.SaveData ();
	}

}
