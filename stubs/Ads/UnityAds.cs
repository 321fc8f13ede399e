// Stand-in for the Unity Ads service: a load makes a placement ready, a show uses it up and
// answers at once, as watched to the end unless ViewerClosesEarly is set.
using System;
using System.Collections.Generic;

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
        // Set by the caller to have the next ads closed before their end.
        public static bool ViewerClosesEarly;
        static HashSet<string> loaded = new HashSet<string>();

        public static void Initialize(string gameId)
        {
        }

        public static void Load(string placementId)
        {
            loaded.Add(placementId);
        }

        public static bool IsReady(string placementId)
        {
            return loaded.Contains(placementId);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads shown: " + placementId);
            loaded.Remove(placementId);
            options.resultCallback(ViewerClosesEarly ? ShowResult.Skipped : ShowResult.Finished);
        }
    }
}
