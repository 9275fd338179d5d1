// Stand-in for Unity Ads (an ad service, not rebuilt here): no ad is played. Whether an ad is ready
// and how the next one ends are two settings, by default ready and Finished.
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
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() { }
        public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
    }
}
