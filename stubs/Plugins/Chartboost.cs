// Stand-in for the Chartboost Unity SDK: no ad network is reached. An interstitial is there once
// cached (or with auto-caching on); a rewarded video completes at once.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return name; }
    }

    /// <summary>A MonoBehaviour, as the SDK's prefab holds it; the calls are static.</summary>
    public class Chartboost : MonoBehaviour
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        static bool autoCache, cached;

        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; cached |= autoCacheAds; }
        public static void cacheInterstitial(CBLocation location) { cached = true; }
        public static bool hasInterstitial(CBLocation location) { return cached; }

        public static void showInterstitial(CBLocation location)
        {
            if (!cached) return;
            Debug.Log("Chartboost interstitial shown at " + location);
            cached = autoCache;
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost rewarded video shown at " + location);
            didCompleteRewardedVideo?.Invoke(location, 0);
        }
    }
}
