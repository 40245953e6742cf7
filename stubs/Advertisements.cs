// Stand-in for the ad service (UnityEngine.Advertisements). It shows no ads: none is ready unless a
// test's own call (Host.LoadAd) loads one, and Show hands that ad's result to resultCallback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

        public static bool IsReady(string placementId) { return ready.ContainsKey(placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!ready.TryGetValue(placementId, out ShowResult result)) result = ShowResult.Failed;
            ready.Remove(placementId);
            options?.resultCallback?.Invoke(result);
        }
    }
}
