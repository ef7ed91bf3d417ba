// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): every placement is ready while the
// device is online (Host.Offline), and an ad shown is recorded in Host.Ads and finishes at once. A test may set Result to reach the
// skipped and failed branches.
using System;
using StandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>What the next shown ads answer; Finished unless a test says otherwise.</summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return !Host.Offline; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Host.Ads.Add("Unity ad '" + placementId + "': " + Result);
            showOptions?.resultCallback?.Invoke(Result);
        }
    }
}
