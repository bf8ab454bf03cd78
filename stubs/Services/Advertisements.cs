// Stand-in for the Unity Ads service: ads are always supported, become ready once initialized and
// "play" instantly. The environment variable UNITY_ADS_RESULT (read at every call) steers the
// outcome: "NotReady" keeps placements unready, "Skipped" / "Failed" change how a shown ad ends;
// anything else means the ad is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        static bool ResultIs(string value) => string.Equals(Environment.GetEnvironmentVariable("UNITY_ADS_RESULT"), value, StringComparison.OrdinalIgnoreCase);

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("[Ads] initialized game " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady(string placementId) => isInitialized && !ResultIs("NotReady");

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Ads] showing " + placementId);
            var result = ResultIs("Skipped") ? ShowResult.Skipped : ResultIs("Failed") ? ShowResult.Failed : ShowResult.Finished;
            options?.resultCallback?.Invoke(result);
        }
    }
}
