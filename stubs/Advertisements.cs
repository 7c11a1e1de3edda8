// Stand-in for the ad service (UnityEngine.Advertisements): no ad is shown; Show reports its
// result at once, Finished as when the ad ran to its end, unless a test has chosen another.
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
        /// <summary>The result the next ads report; a test may choose Skipped or Failed.</summary>
        public static ShowResult testResult = ShowResult.Finished;
        public static void Initialize(string gameId, bool testMode) { }

        public static void Show(string placementId, ShowOptions options) { options?.resultCallback?.Invoke(testResult); }
    }
}
