/*
 * Runs the daily quest panel and its three milestone rewards. Start binds each DailyQuestItem to
 * the saved quest at the same index. InitClaim then counts the items whose target is reached,
 * fills that many bar images, and moves milestone rewards from CANT to CAN at 1, 3 and 5 such
 * quests. Each claim button calls ClaimReward with its own index, which turns CAN into CLAIMED,
 * grants the reward, saves and refreshes the menu badges. The static IncreaseQuestValue lets other
 * code add progress to a saved quest by id, whether or not this panel is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestControl : MonoBehaviour {	
	public List<DailyQuestItem> listDailyQuestItem;
	public List<Image> listQuestBarImage;
	/// <summary>
	/// Button i is tied to milestone reward i in dataSave.dailyQuestReward, and its index is passed
	/// to ClaimReward.
	/// </summary>
	public List<Button> listClaimButton;
	Sprite sprButtonClaim;
	Sprite sprButtonClaimGrayScale;
	public Text tQuestCompleted;
	int claimCount;
	Color cCanGetReward = new Color(0.4f, 1f, 1f);
	Color cCanNotGetReward = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// Adds value to the first saved quest with a matching id, and a missing id does nothing. There
	/// is no cap, so value can pass valueNeed. Nothing is refreshed here; bound items show the new
	/// value when they next refresh.
	/// </summary>
	public static void IncreaseQuestValue(IDDailyQuest id, int value)
	{
		for (int i = 0; i < GameManager.dataSave.listDailyQuest.Count; i++)
		{
			if (GameManager.dataSave.listDailyQuest [i].id == id)
			{
				GameManager.dataSave.listDailyQuest [i].value += value;
				break;
			}
		}
	}

	void Awake()
	{
		for (int i = 0; i < listClaimButton.Count; i++)
		{
			// Copy the index into a local so each lambda keeps its own value; capturing i would
			// give every button the final loop count.
			int buttonId = i;
			listClaimButton [i].onClick.AddListener(()=> {ClaimReward(buttonId);});
		}
	}

	void ClaimReward(int _id)
	{
		// Only a CAN reward pays out, so repeated clicks on a CANT or CLAIMED button do nothing.
		if (GameManager.dataSave.dailyQuestReward [_id] == ClaimStatus.CAN) 
		{
			GameManager.dataSave.dailyQuestReward [_id] = ClaimStatus.CLAIMED;
			int coinReward = 500;
			// Runs after the status change so the button turns gray and shows the done label at
			// once.
			InitClaimButton (_id);
			// Reward 0 gives 500 coins, reward 1 gives 1500 coins and a crystal, and reward 2
			// gives a crystal and a normal chest with no coins. Any other index keeps the default
			// 500.
			switch (_id) {
			case 0:
				coinReward = 500;
				break;
			case 1:
				coinReward = 1500;
				GameManager.CreateRewardEffect (1, listClaimButton [_id].transform.position, GameDefine.instance.sprCrystal, 1);
				GameManager.dataSave.crystal += new SafeInt (1);
				break;
			case 2:
				coinReward = 0;
				GameManager.CreateRewardEffect (1, listClaimButton [_id].transform.position, GameDefine.instance.sprCrystal, 1);
				GameManager.dataSave.crystal += new SafeInt (1);
				GameManager.CreateRewardEffect (1, listClaimButton [_id].transform.position, GameDefine.instance.sprChestNormal, 1);
				GameManager.dataSave.chestNormalCount += new SafeInt (1);
				break;
			}
			if (coinReward > 0)
			{
				GameManager.dataSave.coin = GameManager.dataSave.coin + new SafeInt (coinReward);
				GameManager.CreateRewardEffect (5, listClaimButton [_id].transform.position, GameDefine.instance.sprCoin, coinReward);
			}
			GameManager.SaveData ();
			MenuControl.instance.InitUINotify ();
		}
	}

	void InitClaimButton(int _id)
	{
		Text buttonClaimText;
		buttonClaimText = listClaimButton [_id].GetComponentInChildren<Text> ();
		switch (GameManager.dataSave.dailyQuestReward [_id]) {
		case ClaimStatus.CANT:
			listClaimButton [_id].image.color = cCanNotGetReward;
			buttonClaimText.text = LanguageManager.GetText (LanguageKey.btn_claim);
			break;
		case ClaimStatus.CAN:
			listClaimButton [_id].image.color = cCanGetReward;
			buttonClaimText.text = LanguageManager.GetText (LanguageKey.btn_claim);
			break;
		case ClaimStatus.CLAIMED:
			listClaimButton [_id].image.color = cCanNotGetReward;
			buttonClaimText.text =LanguageManager.GetText ( LanguageKey.btn_done);
			break;
		}
	}

	void InitClaim()
	{
		tQuestCompleted.text = LanguageManager.GetText (LanguageKey.msg_quest_completed);
		int claimCount = 0;

		for (int i = 0; i < listDailyQuestItem.Count; i++)
		{
			// Counts both 1 (claimable) and 2 (claimed), so every quest that has reached its
			// target counts toward the milestones.
			if (listDailyQuestItem [i].canGetReward >= 1) {
				claimCount ++;
			}
		}

		for (int i = 0; i < listQuestBarImage.Count; i++) 
		{
			if (i < claimCount) {
				listQuestBarImage [i].fillAmount = 1;
			}else{
				listQuestBarImage [i].fillAmount = 0;
			}
		}
		this.claimCount = claimCount;

		// Example: 4 counted quests unlock rewards 0 and 1 and leave reward 2 as CANT. Only CANT
		// is upgraded, so a CLAIMED reward never reopens.
		if (claimCount >= 1) 
		{
			if (GameManager.dataSave.dailyQuestReward [0] == ClaimStatus.CANT) {
				GameManager.dataSave.dailyQuestReward [0] = ClaimStatus.CAN;
			}
		}
		if (claimCount >= 3) 
		{
			if (GameManager.dataSave.dailyQuestReward [1] == ClaimStatus.CANT) {
				GameManager.dataSave.dailyQuestReward [1] = ClaimStatus.CAN;
			}
		}
		if (claimCount >= 5) 
		{
			if (GameManager.dataSave.dailyQuestReward [2] == ClaimStatus.CANT) {
				GameManager.dataSave.dailyQuestReward [2] = ClaimStatus.CAN;
			}
		}

		for (int i = 0; i < 3; i++) 
		{
			InitClaimButton (i);
		}
		MenuControl.instance.InitUINotify ();
	}

	void OnEnable()
	{
		// Calls InitClaim 0.1 seconds later through Unity's name-based Invoke, so renaming
		// InitClaim breaks this call without any compile error.
		Invoke ("InitClaim", 0.1f);
	}
	// Use this for initialization
	void Start () {
		// This must come first, because InitClaim reads each item's canGetReward and only the
		// dailyQuestModule setter computes it.
		GetDailyQuestFromSave();
		InitClaim();
	}

	void GetDailyQuestFromSave()
	{
		// Item i holds saved quest i by reference, so progress added to the save entry shows when
		// the item refreshes. The save list needs at least as many entries as the item list.
		for (int i = 0; i < listDailyQuestItem.Count; i++)
		{
			listDailyQuestItem [i].dailyQuestModule = GameManager.dataSave.listDailyQuest [i];
		}
	}

	public bool CheckQuestCompleted(int _questId)
	{
		return false;
	}
}
