/*
 * Rewarded-video button that pays a fixed amount of gold. PopupLose sets maxCoin and calls Init to
 * show it, ShowVideo starts the ad, and Reward adds maxCoin coins and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonX2 : MonoBehaviour {
    public static ButtonX2 instance;
    void Awake()
    {
        instance = this;
    }
    public Text tUpto;
    public int maxCoin = 1400;
    public void Init()
    {
        tUpto.text = LanguageManager.GetText(LanguageKey.txt_upto_gold).Replace("{0}", maxCoin.ToString());
    }
  
    public void ShowVideo()
    {
        if (SUGame.Get<SUAdmob>().isUnityAdsReady)
        {
            // Points the static instance at the button whose video is starting, even if another
            // ButtonX2 ran Awake later.
            instance = this;
            SUGame.Get<SUAdmob>().ShowUnityAds(RewardVideoType.X2Gold);
            gameObject.SetActive(false);
        }
        else
        {
            GameManager.ShowNotify(LanguageKey.msg_no_video_show, "Caution");
        }
    }

    public void Reward ()
    {
        GameManager.CreateRewardEffect(maxCoin <= 5 ? maxCoin : 5, new Vector3(0, 0, 0), GameDefine.instance.sprCoin, maxCoin, true);
        GameManager.dataSave.coin += new SafeInt(maxCoin);
        GameManager.SaveData();
    }
}
