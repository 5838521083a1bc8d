/*
 * Wraps Google Mobile Ads and Unity Ads for the game: Init loads a rewarded video, an optional
 * bottom smart banner and an interstitial, and starts Unity Ads with the Google Play ID.
 * ShowUnityAds stores the requested reward in rewardVideoType, and when the AdMob rewarded event
 * fires, VideoRewardCallBackHandler reads that field to grant a spin, an extra life, a bonus or
 * double gold. Closed or failed rewarded videos reload themselves, while closed interstitials and
 * banners are destroyed and rebuilt. Init must run before any Show or IsLoaded call, because
 * rewardBasedVideo and GA_Iad start out null.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class SUAdmob : BaseSUUnit
{
    [HideInInspector]
    public bool EnableFB = false;
    [HideInInspector]
    public string FBInterstitialID;
    /// <summary>
    /// Ad unit for every interstitial that RequestInterstitial builds.
    /// </summary>
    [SerializeField]
    private string AndroidIadsId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    [SerializeField]
	private string Android_AppId;
	[SerializeField]
	private string IOS_appId;
	/// <summary>
	/// Init creates a banner only when this is non-empty, but RequestBanner uses it without that
	/// check.
	/// </summary>
	[SerializeField]
	private string AndroidBannerId;
	[SerializeField]
	private string IOSBannerId;
	[SerializeField]
	private string IOSIadsId;
	[SerializeField]
	private string AndroidVideoID;
	[SerializeField]
	private string IOSVideoID;
    /// <summary>
    /// Init copies this into admob_VideoUnit, and every rewarded-video load uses that copy.
    /// </summary>
    [SerializeField]
    private string Admob_AdroidUnit;
    [SerializeField]
    private string Admob_IOSunit;
	private BannerView GA_Banner;
    private InterstitialAd GA_Iad;
    private RewardBasedVideoAd rewardBasedVideo;
    private string adUnitId;
    /// <summary>
    /// Becomes true in Init, and HideBannerinWorld hides the banner only after that.
    /// </summary>
    private bool isNetwordConnected = false;
    /// <summary>
    /// True from the moment an interstitial opens until its close event arrives.
    /// </summary>
    public bool isShowingFullAds = false;
    public UnityAdsStruct UnityAdsIDs;
    string admob_VideoUnit = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
    private string unityAdsId;
    public delegate void FreeCoinDelegate (int value);
    public static event FreeCoinDelegate onWatchVideo;
    /// <summary>
    /// Set by the last ShowUnityAds call and read only when the rewarded event arrives, so a second
    /// call made before the reward overwrites the first choice.
    /// </summary>
    private RewardVideoType rewardVideoType;
    private int count;
    private static string BuyCoin = "BuyCoin";
    [Serializable]
    public struct UnityAdsStruct
    {
        public string AppleStoreID;
        public string GooglePlayStoreID;
        public string MiGameCenterID;
    }
    public override void Init()
    {
        // Rewarded videos always load from the Android unit, because this path has no platform
        // branch.
        admob_VideoUnit = Admob_AdroidUnit;
        MobileAds.SetiOSAppPauseOnBackground(true);
        isNetwordConnected = true;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        AdRequest rewardRequest = new AdRequest.Builder().Build();
        // The handlers are attached before the first LoadAd, so the load-result events of that
        // first request reach them.
        InitHandler();
        rewardBasedVideo.LoadAd(rewardRequest, admob_VideoUnit);

        // Because the banner may never be built, the Show and Hide helpers below check GA_Banner
        // for null.
        if (AndroidBannerId != string.Empty)
        {
            GA_Banner = new BannerView(AndroidBannerId, AdSize.SmartBanner, AdPosition.Bottom);
            AdRequest requestBanner = new AdRequest.Builder().Build();
            GA_Banner.LoadAd(requestBanner);
            GA_Banner.OnAdClosed += GA_Banner_OnAdClosed;
            GA_Banner.OnAdLeavingApplication += GA_Banner_OnAdLeavingApplication;
        }
        RequestInterstitial();
        // Unity Ads is always started with the Google Play ID, whatever the platform.
        unityAdsId = UnityAdsIDs.GooglePlayStoreID;
        Advertisement.Initialize(unityAdsId);
    }
    int loadCount;

    /// <summary>
    /// Shows the AdMob rewarded video, not a Unity Ads one; if none is loaded yet, WaitToLoadVideo
    /// requests one and polls for it.
    /// </summary>
    public void ShowUnityAds(RewardVideoType rewardType)
    {
        rewardVideoType = rewardType;
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            StartCoroutine(WaitToLoadVideo());
        }
    }

    /// <summary>
    /// Freezes Time.timeScale while a Unity Ads placement is showing, checking once per frame, then
    /// restores the scale it saved.
    /// </summary>
    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
        yield return null;

    while (Advertisement.isShowing)
        yield return null;

    Time.timeScale = currentTimeScale;
    }

    /// <summary>
    /// Reports whether the AdMob rewarded video is loaded, and is false before Init.
    /// </summary>
    public bool isUnityAdsReady
    {
        get { return rewardBasedVideo != null && rewardBasedVideo.IsLoaded(); }
    }

    /// <summary>
    /// Invoke calls this by name, so renaming it breaks the extra-life reward. The ship starts at y
    /// = -10 with a rebirth shield and glides to y = -4 over 2 seconds; SetUpdate(true) runs the
    /// tween on unscaled time, and gameState returns to PLAYING only when the move completes.
    /// </summary>
    void ResumeGame ()
    {
        Time.timeScale = 1f;
        GameplayControl.instance.continuePlayLevel++;
        GameplayControl.instance.player.gameObject.SetActive(true);
        GameplayControl.instance.player.gameObject.transform.position = new Vector3(0f, -10f, 0f);
        Player.Instance.checkActive = false;
        Player.Instance.ActiveShield(Player.ShieldType.REBIRTH);
        GameplayControl.instance.player.gameObject.transform.DOMove(new Vector3(0, -4f, 0), 2f).SetUpdate(true).OnComplete(
                () =>
                {
                    GameManager.gameState = GameState.PLAYING;
                }
            );
    }

    /// <summary>
    /// Grants the reward stored in rewardVideoType, and any other type grants nothing.
    /// </summary>
    void VideoRewardCallBackHandler()
    {
        switch (rewardVideoType)
        {
            case RewardVideoType.AddOneSpin:
                SpinControl.AddOneSpin();
                break;
            case RewardVideoType.AddOneLife:
                PopupManager.instance.HidePopup(PopupName.POPUP_SAVE_LIFE);
                // Time is unpaused first because Invoke counts scaled time, so at timeScale 0
                // ResumeGame would never run.
                Time.timeScale = 1f;
                Invoke("ResumeGame", 0.5f);
                break;
            case RewardVideoType.Bonus:
                ButtonBonus.instance.Reward();
                break;
            case RewardVideoType.X2Gold:
                ButtonX2.instance.Reward();
                break;
        }

    }
    /// <summary>
    /// Unity Ads result handler: only Finished grants the reward, while skipped and failed views
    /// just log. Here an extra life goes through PopupSaveMe.ResumeGame instead of the local
    /// ResumeGame.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                switch (rewardVideoType)
                {
                    case RewardVideoType.AddOneSpin:
                        SpinControl.AddOneSpin();
                        break;
                    case RewardVideoType.AddOneLife:
                        PopupSaveMe.ResumeGame();
                        break;
                    case RewardVideoType.Bonus:
                        ButtonBonus.instance.Reward();
                        break;
                    case RewardVideoType.X2Gold:
                        ButtonX2.instance.Reward();
                        break;
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    #region Only_For_Admob
    /// <summary>
    /// OnAdRewarded grants the reward, and OnAdClosed and OnAdFailedToLoad each start the next
    /// load.
    /// </summary>
    private void InitHandler()
    {
        rewardBasedVideo.OnAdLoaded += RewardBasedVideo_OnAdLoaded;
        rewardBasedVideo.OnAdFailedToLoad += RewardBasedVideo_OnAdFailedToLoad;
        rewardBasedVideo.OnAdOpening += RewardBasedVideo_OnAdOpening;
        rewardBasedVideo.OnAdStarted += RewardBasedVideo_OnAdStarted;
        rewardBasedVideo.OnAdClosed += RewardBasedVideo_OnAdClosed;
        rewardBasedVideo.OnAdLeavingApplication += RewardBasedVideo_OnAdLeavingApplication;
        rewardBasedVideo.OnAdRewarded += RewardBasedVideo_OnAdRewarded;
    }

    private void GA_Banner_OnAdLeavingApplication(object sender, EventArgs e)
    {
        leaveAd = true;
    }

    private void RewardBasedVideo_OnAdRewarded(object sender, Reward e)
    {
        VideoRewardCallBackHandler();
        Debug.Log("reward coin for watching video");
    }

    private void RewardBasedVideo_OnAdLeavingApplication(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Each close starts the next load, so a fresh video is already being fetched when the next
    /// show request comes.
    /// </summary>
    private void RewardBasedVideo_OnAdClosed(object sender, EventArgs e)
    {
        AdRequest rewardRequest = new AdRequest.Builder().Build();

        rewardBasedVideo.LoadAd(rewardRequest, admob_VideoUnit);
    }

    private void RewardBasedVideo_OnAdStarted(object sender, EventArgs e)
    {
    }

    private void RewardBasedVideo_OnAdOpening(object sender, EventArgs e)
    {
    }

    private void RewardBasedVideo_OnAdLoaded(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A failed load is retried at once, with no delay and no limit on retries.
    /// </summary>
    private void RewardBasedVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        AdRequest rewardRequest = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(rewardRequest, admob_VideoUnit);
    }

    /// <summary>
    /// A shown interstitial cannot be shown again, so this clears the flag and requests a
    /// replacement.
    /// </summary>
    private void GA_Iad_OnAdClosed(object sender, EventArgs e)
    {
        isShowingFullAds = false;
        Debug.Log("close Ad");
        RequestInterstitial();
    }

    private void GA_Banner_OnAdOpening(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// RequestBanner destroys the closed banner, builds a new one and shows it.
    /// </summary>
    private void GA_Banner_OnAdClosed(object sender, EventArgs e)
    {
        RequestBanner();
    }

    private void GA_Banner_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    private void GA_Banner_OnAdLoaded(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Does nothing once ads are removed; a missing or still-loading interstitial only logs, and no
    /// new request starts here.
    /// </summary>
    public void ShowIads()
    {
        if (GameManager.dataSave.isRemoveAds) return;

        Debug.Log("Call ShowIads");
        if (GA_Iad == null)
        {
            Debug.Log("Khong show ads vi Ga_iad == null,reload and show");
        }
        else if (GA_Iad.IsLoaded())
        {
            Debug.Log("Thoa man dieu kien ,show ad");
            leaveAd = true;
            GA_Iad.Show();
        }
        else
        {
            Debug.Log("Khong show ads vi isloaded == false,reload and show");
        }
    }

    /// <summary>
    /// Same show step without the remove-ads check and without setting leaveAd.
    /// </summary>
    public void ShowFullScreen()
    {
        if (GA_Iad != null && GA_Iad.IsLoaded())
        {
            GA_Iad.Show();
        }
    }

    /// <summary>
    /// An interstitial that is already loaded is kept. Otherwise the old one is unsubscribed and
    /// destroyed, so its events no longer reach these handlers, and a fresh one is built and
    /// loaded.
    /// </summary>
    public void RequestInterstitial()
	{
		if (GA_Iad != null) {
			Debug.Log ("if GA_Iad != null");
			if (GA_Iad.IsLoaded ()) {
				Debug.Log ("Return because isloaded == true");
				return;
			}
            GA_Iad.OnAdClosed -= GA_Iad_OnAdClosed;
            GA_Iad.OnAdFailedToLoad -= GA_Iad_OnAdFailedToLoad;
            GA_Iad.OnAdLoaded -= GA_Iad_OnAdLoaded;
            GA_Iad.OnAdOpening -= GA_Iad_OnAdOpening;
            GA_Iad.Destroy ();
		}
            GA_Iad = new InterstitialAd(AndroidIadsId);

            GA_Iad.OnAdClosed += GA_Iad_OnAdClosed;
            GA_Iad.OnAdFailedToLoad += GA_Iad_OnAdFailedToLoad;
            GA_Iad.OnAdLoaded += GA_Iad_OnAdLoaded;
            GA_Iad.OnAdOpening += GA_Iad_OnAdOpening;
            Debug.Log("Call load new ad");
            GA_Iad.LoadAd(new AdRequest.Builder().Build());
    }

    private void GA_Iad_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
    }

    private void GA_Iad_OnAdOpening(object sender, EventArgs e)
    {
        isShowingFullAds = true;
    }

    private void GA_Iad_OnAdLoaded(object sender, EventArgs e)
    {
        Debug.Log("Ad load sccess " + e.ToString());
    }

    void RequestBanner()
    {
        // Unsubscribing before Destroy keeps the old banner's events away from these handlers.
        if (GA_Banner != null)
        {
            GA_Banner.OnAdClosed -= GA_Banner_OnAdClosed;
            GA_Banner.OnAdLeavingApplication -= GA_Banner_OnAdLeavingApplication;
            GA_Banner.Destroy();
        }
        GA_Banner = new BannerView(AndroidBannerId, AdSize.SmartBanner, AdPosition.Bottom);
        GA_Banner.OnAdClosed += GA_Banner_OnAdClosed;
        GA_Banner.OnAdLeavingApplication += GA_Banner_OnAdLeavingApplication;
        AdRequest request = new AdRequest.Builder().Build();
        GA_Banner.LoadAd(request);
        // The new banner is shown right away, even if HideBanner was called before the close.
        GA_Banner.Show();
    }

    /// <summary>
    /// The request started here completes later, so only an interstitial that was already loaded
    /// gets shown.
    /// </summary>
    void LoadAndShowIad()
    {
        RequestInterstitial();
        if (GA_Iad.IsLoaded())
        {
            leaveAd = true;
            GA_Iad.Show();
        }
    }

    /// <summary>
    /// Same steps as LoadAndShowIad.
    /// </summary>
    void LoadandShow()
    {
        RequestInterstitial();
        if (GA_Iad.IsLoaded())
        {
            leaveAd = true;
            GA_Iad.Show();
        }
    }

    /// <summary>
    /// GA_Iad must already exist, which means Init has run.
    /// </summary>
    public void ShowGoogleIads()
    {
        if (GA_Iad.IsLoaded())
        {
            GA_Iad.Show();
        }
    }
    public bool isFullScreenLoaded()
    {
        return GA_Iad != null && GA_Iad.IsLoaded();
    }

    public void ShowBanner()
    {
        if (GA_Banner != null)
        {
            GA_Banner.Show();
        }
    }
    public void HideBanner()
    {
        if (GA_Banner != null)
        {
            GA_Banner.Hide();
        }
    }
    /// <summary>
    /// Like HideBanner, but it also needs Init to have run.
    /// </summary>
    public void HideBannerinWorld()
    {
        if (isNetwordConnected && GA_Banner != null)
        {
            GA_Banner.Hide();
        }
    }

    /// <summary>
    /// Same as ShowUnityAds, but it leaves rewardVideoType as it was, so the reward granted is
    /// whatever was last requested.
    /// </summary>
    public void ShowVideoAds()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            StartCoroutine(WaitToLoadVideo());
        }
    }

    /// <summary>
    /// Requests a load and then checks IsLoaded four times (i = 0 to 3): once at once and three
    /// more times 0.5 s apart, about 1.5 s in all. It shows the video on the first success and
    /// gives up quietly otherwise. WaitForSeconds counts scaled time, so at timeScale 0 the later
    /// checks stall.
    /// </summary>
    IEnumerator WaitToLoadVideo()
    {
        AdRequest rewardRequest = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(rewardRequest, admob_VideoUnit);
        for (int i = 0; i <= 3; i++)
        {
            if (i > 0)
                yield return new WaitForSeconds(0.5f);
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
                break;
            }
        }
    }
    #endregion

    void OnApplicationFocus(bool hasFocus)
    {
    }
    bool isBannerLoaded = false;
    bool leaveAd = false;
}
