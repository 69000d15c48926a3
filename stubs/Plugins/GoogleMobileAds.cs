// Stand-in for the Google Mobile Ads (AdMob) Unity plug-in: no ad network is reached. A load
// succeeds when its ad unit id is not empty, else it reports a failure.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum Gender { Unknown, Male, Female }
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) { Debug.Log("MobileAds initialized: " + appId); }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// Every builder setting is ignored and Build returns an empty request here, whereas
            /// the real builder records the test devices, keywords and extras into the request it
            /// builds.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>What the three ad kinds share: loading by ad unit id and the load events.</summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        protected bool loaded;

        protected void Load(string adUnitId)
        {
            // The load event fires before LoadAd returns; the real plug-in reports success or
            // failure later, once the network answers.
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
        }

        protected void Open() { OnAdOpening?.Invoke(this, EventArgs.Empty); }
        protected void Close() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
    }

    public class BannerView : Ad
    {
        readonly string adUnitId;
        bool showing;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public void Show()
        {
            if (!loaded || showing) return;
            showing = true;
            Debug.Log("Banner shown");
        }
        public void Hide()
        {
            if (!showing) return;
            showing = false;
            Debug.Log("Banner hidden");
        }
        public void Destroy() { loaded = showing = false; }
    }

    public class InterstitialAd : Ad
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Interstitial shown");
            Open();
            Close();
        }
        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Open();
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward here is always type "coins" with amount 1; the real plug-in reports the
            // reward configured for the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            Close();
        }
    }
}
