// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): requested full-screen ads load and show on later frames.
#pragma warning disable 0067
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void SetiOSAppPauseOnBackground(bool pause)
        {
        }
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        AdFailedToLoadEventArgs()
        {
        }
    }

    public class Reward : EventArgs
    {
        internal Reward()
        {
        }
    }

    // Nothing is drawn, so a banner keeps no state; only a tap (never here) would close it or leave the app.
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        /// <summary>
        /// The stub never raises this, because every LoadAd succeeds a frame later; the plugin
        /// raises it when a request fails.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.NextFrame(() =>
            {
                if (destroyed || loaded) return;
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!loaded || destroyed) return;
            loaded = false;
            Debug.Log("Interstitial ad shown");
            Engine.NextFrame(() =>
            {
                if (destroyed) return;
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                Engine.NextFrame(() =>
                {
                    if (!destroyed && OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
                });
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance = new RewardBasedVideoAd();
        bool loaded;
        int generation;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        /// <summary>
        /// The stub never raises this or OnAdLeavingApplication; after Show it goes from opening to
        /// rewarded to closed, one frame apart.
        /// </summary>
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The plugin has no such member. It bumps the old instance's generation so callbacks that
        /// instance queued with NextFrame return early, then replaces the singleton.
        /// </summary>
        internal static void Reset()
        {
            instance.generation++;
            instance = new RewardBasedVideoAd();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            int g = generation;
            Engine.NextFrame(() =>
            {
                if (g != generation || loaded) return;
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Rewarded video shown");
            int g = generation;
            Engine.NextFrame(() =>
            {
                if (g != generation) return;
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                Engine.NextFrame(() =>
                {
                    if (g != generation) return;
                    if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
                    Engine.NextFrame(() =>
                    {
                        if (g == generation && OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
                    });
                });
            });
        }
    }
}
