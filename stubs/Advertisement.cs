// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is shown; a shown video ends at once, finished
// unless a test's own call sets another result.
using System;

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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        // Set by a test's own call only: how the next videos end.
        public static ShowResult result = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId)
        {
            Debug.Log("Advertisement.Initialize " + gameId);
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show");
            options.resultCallback(result);
        }
    }
}
