/*
 * Offers a rewarded video for a random gold bonus with a chance of one crystal. OnEnable fills the
 * three labels. ShowVideo starts the ad or warns that none is ready. Reward grants the prize and
 * saves it.
 */
using UnityEngine;
using UnityEngine.UI; 
public class ButtonBonus : MonoBehaviour {
    public static ButtonBonus instance;

    public Text tBonus;
    public Text tUpto;
    public Text tDrop;
    private int maxCoin = 1400;
    private int crystalDropPercent = 10;
    void Awake()
    {
        instance = this;
    }

    void  OnEnable()
    {
        tBonus.text = LanguageManager.GetText(LanguageKey.msg_bonus);
        tUpto.text = LanguageManager.GetText(LanguageKey.txt_upto_gold).Replace("{0}", maxCoin.ToString());
        tDrop.text = LanguageManager.GetText(LanguageKey.msg_drop).Replace("{0}", crystalDropPercent.ToString());
    }
    public void ShowVideo()
    {
        if (SUGame.Get<SUAdmob>().isUnityAdsReady)
        {
            SUGame.Get<SUAdmob>().ShowUnityAds(RewardVideoType.Bonus);
            gameObject.SetActive(false);
        }
        else
        {
            GameManager.ShowNotify(LanguageKey.msg_no_video_show, "Caution");
        }
    }

    public void Reward()
    {
        // Unity's integer Range excludes its upper bound, so the bonus is 1 to 1399 gold.
        int coin = UnityEngine.Random.Range(1, maxCoin);
        int rand = UnityEngine.Random.Range(0, 1000);
        // rand is 0 to 999, and a crystal drops only below 10 × 10 = 100, which is a 10% chance.
        int crystal = rand >= crystalDropPercent * 10 ? 0 : 1;
        // No more than five coin sprites fly, however large the amount.
        GameManager.CreateRewardEffect(coin <= 5 ? coin : 5, new Vector3(0, 0, 0), GameDefine.instance.sprCoin, coin, true);
        if (crystal == 1)
        {
            GameManager.CreateRewardEffect(1, new Vector3(0, 0, 0), GameDefine.instance.sprCrystal, crystal, true);
            GameManager.dataSave.crystal += new SafeInt(crystal);
        }
        GameManager.dataSave.coin += new SafeInt(coin);
        GameManager.SaveData();
    }
}
