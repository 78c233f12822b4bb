// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): a rewarded video is never shown here, so
// each ad reports Skipped (not watched) unless a test sets the result it should report.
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
        /// <summary>What a shown ad reports; only a test sets it to Finished.</summary>
        public static ShowResult testResult = ShowResult.Skipped;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static void Show(string zoneId, ShowOptions options) => options?.resultCallback?.Invoke(testResult);
    }
}
