// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): it shows no ad. Every placement is
// ready once Initialize was called, and a show reports Finished to its callback unless the host set
// another result in NextResult.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>The result that the next shows report; set by the host.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        /// <summary>Ads shown since the host started.</summary>
        public static int Shown;

        internal static void Reset()
        {
            initialized = false;
            NextResult = ShowResult.Finished;
            Shown = 0;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("UnityAds: Initialize " + gameId);
        }

        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }

        public static void Show() { Show("video", null); }

        public static void Show(string placementId, ShowOptions options)
        {
            Shown++;
            Debug.Log("UnityAds: Show " + placementId + ": " + NextResult);
            if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
        }
    }
}
