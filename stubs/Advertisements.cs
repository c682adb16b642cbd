// Stand-in for the Unity Ads SDK: it always has an ad loaded, and every ad it shows is watched to the end.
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
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Showed an ad for placement " + (placementId ?? "default"));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
