// Stand-in for the Unity Ads service: no ad is fetched or shown. A video "plays" to its end when
// the service was initialized with a game id and a placement is asked for; otherwise it fails.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static string gameId;

        public static bool isSupported => true;
        public static bool isInitialized => !string.IsNullOrEmpty(gameId);

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        /// <summary>Every placement is ready once the service is initialized.</summary>
        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = isInitialized && !string.IsNullOrEmpty(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Video ad " + placementId + ": " + result);
            showOptions?.resultCallback?.Invoke(result);
        }

        internal static void Reset() => gameId = null;
    }
}
