/*
 * Runs a lucky wheel: Start builds 14 segments from listItems, and StartSpin spends one spin and
 * turns the wheel in a coroutine that slows down and then awards the segment nearest the arrow.
 * Spins come from a timed free spin (NewFreeSpin grants it, GetFreeSpin claims it and restarts the
 * "FreeSpin" counter), from BuySpin for 2500 coins, and from AddOneSpin, a static entry that goes
 * through instance. WatchVideoGetMoreSpin requests a rewarded video. After each change, Init
 * redraws the spin count and the button sprites from GameManager.dataSave. Update shows the time
 * left until the next free spin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SpinControl : MonoBehaviour {
	public GameObject itemGroup;
	public GameObject spinItemPrefap;
	
	public Sprite sprSpinItem1;
	public Sprite sprSpinItem2;
	
	public List<DailyRewardControl.DailyRewardItemStruct> listItems;
	List<SpinItem> listSpinItems;
	
	public Image iArrow;
	
	public Button bFree;
	public Button bVideo;
	public Button bBuy;
	public Button bSpin;
	
	bool canSpin;
	// True while the wheel turns, so a tap then starts no second spin.
	bool isSpinning;
	
	public Animator bSpinAnimation;
	
	public Text tSpinCount;
	public Text tNextTurn;
	public Text tNextTurnCount;
	public Text tFree;
	public Text tVideo;
	
	/// <summary>
	/// Fetched by name in Start. Update and GetFreeSpin both rely on it having been set there.
	/// </summary>
	TimeCountExtension.TimeCountItem freeSpinTimeCount;

	/// <summary>
	/// Set in Awake. AddOneSpin depends on it, so the control must have awoken before that call.
	/// </summary>
	public static SpinControl instance;

    public Sprite sprFree;
	public Sprite sprFreeGray;
	public Sprite sprVideo;
	public Sprite sprVideoGray;
	public Sprite sprBuy;
	public Sprite sprBuyGray;
	public Sprite sprSpin;
	public Sprite sprSpinGray;
	
	void Awake () {
		instance = this;
	}

    public void NewFreeSpin()
    {
        GameManager.dataSave.haveFreeSpin = new SafeInt(1);
        Init();
        // While the game is still in its Init state, no save is written here.
        if (GameManager.gameState != GameState.Init)
        {
            GameManager.SaveData();
        }
    }

    void InitText()
    {
        tFree.text = LanguageManager.GetText(LanguageKey.btn_free);
        tVideo.text = "Free Spin";
        tVideo.resizeTextForBestFit = true;
    }
	
	void Start () {
		freeSpinTimeCount = TimeCountExtension.TimeCountExtension.GetTimeCountItem("FreeSpin");
		
		listSpinItems = new List<SpinItem>();
		
		Vector3 itemGroupPos = itemGroup.transform.position;
		Debug.Log("itemGroup pos "+itemGroupPos);
        // Each of the 14 segments is turned by a further 25.715 degrees, and 14 × 25.715 ≈ 360
        // covers the whole wheel. listItems must therefore hold at least 14 entries. Even and odd
        // segments alternate between two sprites.
        for (int i = 0; i < 14; i++)
        {
			GameObject go = Instantiate(spinItemPrefap, new Vector3(0, 0.9f, 0), Quaternion.Euler(0, 0, 25.715f * i));
			// Passing false keeps the spawn values local, so the 0.9 offset and the rotation are
			// taken relative to itemGroup.
			go.transform.SetParent(itemGroup.transform, false);
			go.transform.localScale = new Vector3(1, 1, 1);
			
			SpinItem spinItem = go.GetComponent<SpinItem>();
			spinItem.item = listItems[i];
			listSpinItems.Add(spinItem);
			if (i % 2 == 0)
			{
				spinItem.img.sprite = sprSpinItem1;
			}
			else
			{
				spinItem.img.sprite = sprSpinItem2;
			}
			spinItem.Init();
		}
		Init();
	}
	
	void OnEnable()
	{
		// Closing the popup stops a spin's coroutine, so the wheel is free again.
		isSpinning = false;
		Init();
        InitText();
	}
	
	/// <summary>
	/// Holds the last seconds value shown, so the countdown text is rebuilt only when that value
	/// changes.
	/// </summary>
	int lastCountNeed;
	void Update()
	{
		if (GameManager.dataSave.haveFreeSpin.GetValue() == 0)
		{
			int countNeed = freeSpinTimeCount.maxCountValue - freeSpinTimeCount.count;
			if(countNeed != lastCountNeed)
			{
				lastCountNeed = countNeed;
				// The seconds are split into hours, minutes and seconds: 3725 becomes "01:02:05".
				tNextTurnCount.text = (countNeed /3600).ToString("00") + ":" + (countNeed % 3600 / 60).ToString("00") + ":"+ (countNeed % 60).ToString("00");
			}
		}
		else {
			tNextTurnCount.text = string.Empty;
		}
	}
	
	void Init()
	{
		tSpinCount.text = GameManager.dataSave.spinCount.ToString();
		if(GameManager.dataSave.spinCount.GetValue() > 0)
		{
			canSpin = true;
			bSpin.image.sprite = sprSpin;
			bSpinAnimation.enabled = true;
		}
		else {
			canSpin = false;	
			bSpinAnimation.enabled = false;
			bSpin.image.sprite = sprSpinGray;
		}
		
		// Grayed out below 2500 coins, the same threshold that BuySpin checks.
		if(GameManager.dataSave.coin.GetValue() >= 2500)
		{
			bBuy.image.sprite = sprBuy;
		}
		else {
			bBuy.image.sprite = sprBuyGray;
		}
		
		if(GameManager.dataSave.haveFreeSpin.GetValue() == 1)
		{
            bFree.image.sprite = sprFree;
		}
		else {
            bFree.image.sprite = sprFreeGray;
		}

		// A null check, so Init also works when no MenuControl instance exists.
		if(MenuControl.instance != null)
		{
			MenuControl.instance.InitUINotify();
		}

        if (SUGame.Get<SUAdmob>().isUnityAdsReady)
        {
            bVideo.image.sprite = sprVideo;
        }
        else
        {
            bVideo.image.sprite = sprVideoGray;
        }
	}
	
	public void StartSpin()
	{
        if (canSpin && !isSpinning)
        {
            isSpinning = true;
            // The integer overload returns 50 to 149, with the upper bound excluded.
            float rot = Random.Range(50, 150);
            // The spin is used up before the animation starts, and Init runs at once so the button
            // grays out when none are left.
            GameManager.dataSave.spinCount -= new SafeInt(1);
			DailyQuestControl.IncreaseQuestValue(IDDailyQuest.OTHER_ROLL_SPIN_2_TIMES,1);
			AchievementControl.GetAchievementSaveInfo(LanguageKey.msg_roll_lucky).completedValue += 1;
            Init();
            StartCoroutine(SpinCoroutine(rot));
        }
	}
	
	IEnumerator SpinCoroutine(float _rot)
	{
		SpinItem currentSpinItem = listSpinItems[0];
		
		float rot = _rot;
		// Speed starts at rot/30 and drops by deltaTime each frame, and each frame turns the wheel
		// by speed. At 60 fps, _rot 90 gives speed 3, which lasts about 180 frames and turns about
		// 270 degrees in total.
		float speed = rot/30;
		
		while (speed > 0)
		{
			rot -= speed;	
			speed -= Time.deltaTime;
			itemGroup.transform.rotation = Quaternion.Euler(0, 0, rot);
			yield return null;

			// After every frame the segment whose icon is nearest the arrow is chosen again. The
			// pick made when speed runs out becomes the reward.
			float shortestDistance = 100000;
			//get end spinItem
		    for (int i = 0; i < listSpinItems.Count; i++)
		    {
		        float dist = Vector3.Distance(listSpinItems[i].iItemIcon.transform.position, iArrow.transform.position);
		
		        if (dist < shortestDistance)
		        {
		            shortestDistance = dist;
		            currentSpinItem = listSpinItems[i];
		        }
		    }
		}
		
		// The effect count is capped at 5, like the shop's rewards, and the full quantity is then
		// added through UpdateSaveItem.
		GameManager.CreateRewardEffect((currentSpinItem.item.quantity <= 5) ? currentSpinItem.item.quantity : 5, currentSpinItem.img.transform.position, currentSpinItem.iItemIcon.sprite, currentSpinItem.item.quantity);
		GameManager.UpdateSaveItem(currentSpinItem.item.type, currentSpinItem.item.quantity);
		GameManager.SaveData();
		// Cleared only after the reward is saved, so no new spin can start midway.
		isSpinning = false;
	}
	
	public void GetFreeSpin()
	{
		// A claim only happens while the free spin is available. It then resets the timer that
		// NewFreeSpin depends on.
		if (GameManager.dataSave.haveFreeSpin.GetValue() == 1)
		{
			GameManager.dataSave.haveFreeSpin = new SafeInt(0);
			GameManager.dataSave.spinCount += new SafeInt(1);
			TimeCountExtension.TimeCountExtension.instance.ResetTimeCount(freeSpinTimeCount.name);
			Init();
			GameManager.SaveData();
		}
	}
	
	public static void AddOneSpin()
	{
		GameManager.dataSave.spinCount += new SafeInt(1);
        instance.Init();
		GameManager.SaveData();
	}
	
	public void BuySpin()
	{
		if(GameManager.dataSave.coin.GetValue() >= 2500)
		{
			GameManager.dataSave.coin -= new SafeInt(2500);
			GameManager.dataSave.spinCount += new SafeInt(1);
			Init();
			GameManager.SaveData();
		}
	}
	
	public void WatchVideoGetMoreSpin()
	{
        // When no video is ready, the player gets a notice instead and no spin is added.
        if (SUGame.Get<SUAdmob>().isUnityAdsReady)
        {
            SUGame.Get<SUAnalytics>().FreeBooster("Free_Spin");
            SUGame.Get<SUAdmob>().ShowUnityAds(RewardVideoType.AddOneSpin);
        }
        else
        {
            GameManager.ShowNotify(LanguageKey.msg_no_video_show, "Caution");
        }
	}
}
