/*
 * Builds and refreshes the daily reward grid. Start creates one DailyRewardItem per configured
 * reward through gridView, numbers them from day 1, and schedules InitReward 0.1 seconds later.
 * OnEnable reruns InitReward on later openings, once the list exists. InitReward compares each
 * slot with the saved dailyCount and listDailyGift flags to show days as claimed, missed or
 * claimable, and moves the highlight effect onto the claimable slot. The static instance lets an
 * item call InitReward again right after it is claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DailyRewardControl : MonoBehaviour {

    /// <summary>
    /// One day's reward, a pack item type and how many of it, filled in through the inspector.
    /// </summary>
    [System.Serializable]
    public struct DailyRewardItemStruct
    {
        public PackItemType type;
        public int quantity;
    }
    public GridView gridView;

    public Image iEffect;

    public List<DailyRewardItemStruct> listDailyReward;
    /// <summary>
    /// Read only in Start: slot currentDay-1 starts claimable when currentDay is greater than the
    /// saved dailyCount. The InitReward call that follows recomputes canGetReward for every slot.
    /// </summary>
    public int currentDay;

    public static DailyRewardControl instance;

    private List<DailyRewardItem> listDailyRewardItem;

    public Text tTitle;

    void Awake()
    {
        instance = this;    
    }

    void OnEnable()
    {
        tTitle.text = LanguageManager.GetText(LanguageKey.txt_daily_reward);

        // Null until Start runs; on the first activation OnEnable comes before Start, so that
        // first refresh comes from the Invoke in Start instead.
        if(listDailyRewardItem != null)
        {
            InitReward();
        }
    }

    /// <summary>
    /// dailyCount is 1-based, so slot dailyCount-1 is today. Earlier slots show the rewarded mark,
    /// with success text if their flag is 1 or blank text if it is 0. Today's slot is claimable if
    /// its flag is 0 and shows success if it is 1. Later slots keep their quantity text and no
    /// mark. Example: dailyCount 3 and flags [1,0,0]: day 1 claimed, day 2 missed, day 3 claimable.
    /// </summary>
    public void InitReward()
    {
        // Hidden first so it stays off on days when no slot is claimable.
        iEffect.gameObject.SetActive(false);
        // Because of short-circuiting, listDailyGift is only indexed for i up to dailyCount-1, so
        // it needs that many entries.
        for (int i = 0; i < listDailyRewardItem.Count; i++)
        {
            // Cleared on every slot so that only today's unclaimed slot is set back to claimable
            // below.
            listDailyRewardItem[i].canGetReward = false;
            if (i < GameManager.dataSave.dailyCount - 1 && GameManager.dataSave.listDailyGift[i] == 1)
            {
                listDailyRewardItem[i].iRewarded.gameObject.SetActive(true);
                listDailyRewardItem[i].tQuantity.text = LanguageManager.GetText(LanguageKey.txt_success);
            }
            else if (i < GameManager.dataSave.dailyCount -1 && GameManager.dataSave.listDailyGift[i] == 0)
            {
                listDailyRewardItem[i].iRewarded.gameObject.SetActive(true);
                listDailyRewardItem[i].tQuantity.text = string.Empty;
            }
            else if (i == GameManager.dataSave.dailyCount - 1 && GameManager.dataSave.listDailyGift[i] == 0)
            {
                listDailyRewardItem[i].iRewarded.gameObject.SetActive(false);
                listDailyRewardItem[i].canGetReward = true;
                iEffect.gameObject.SetActive(true);
                iEffect.transform.position = listDailyRewardItem[i].transform.position;
                // Parented to the item as well as moved onto it, so it moves with that item inside
                // the grid.
                iEffect.transform.SetParent(listDailyRewardItem[i].transform);
            }
            else if (i == GameManager.dataSave.dailyCount - 1 && GameManager.dataSave.listDailyGift[i] == 1)
            {
                listDailyRewardItem[i].iRewarded.gameObject.SetActive(true);
                listDailyRewardItem[i].tQuantity.text = LanguageManager.GetText(LanguageKey.txt_success);
            }
            else
            {
                listDailyRewardItem[i].iRewarded.gameObject.SetActive(false);
            }
        }
    }

	// Use this for initialization
	void Start () {
        listDailyRewardItem = new List<DailyRewardItem>();
	
        for(int i = 0; i < listDailyReward.Count; i++)
        {
            DailyRewardItem dailyRewardItem = gridView.AddContent().GetComponent<DailyRewardItem>();
            listDailyRewardItem.Add(dailyRewardItem);

            dailyRewardItem.itemStruct = listDailyReward[i];
            // Day numbers are 1-based; DailyRewardItem.Reward uses day-1 to index listDailyGift.
            dailyRewardItem.day = i + 1;

            if (currentDay > GameManager.dataSave.dailyCount && i == currentDay - 1)
            {
                dailyRewardItem.canGetReward = true;
            }
            else
            {
                dailyRewardItem.canGetReward = false;
            }

            dailyRewardItem.Init();
        }

        // Deferred by 0.1 s; InitReward copies a grid item's position onto the effect.
        Invoke("InitReward", 0.1f);
	}

    public void Close()
    {
        PopupManager.instance.HidePopup(PopupName.POPUP_DAILY_REWARD);
    }
}
