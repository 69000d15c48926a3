// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached. Ready by default;
// a shown video finishes. Only a test sets it not ready, to take the other branches.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>The stand-in's own switch, for tests.</summary>
        public static bool ready = true;

        public static bool IsReady() { return ready; }
        public static bool IsReady(string placementId) { return ready; }
        public static void Show() { if (ready) Debug.Log("Unity ad shown"); }
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity video shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
