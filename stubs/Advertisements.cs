// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready, showing
// one is logged, and it reports ShowResult.Finished to the resultCallback. No ad is fetched.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement {
        public static bool IsReady(string placementId) { return true; }
        public static void Show(string placementId, ShowOptions showOptions = null) {
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
