// Stand-in for the Unity ads SDK (UnityEngine.Monetization, and UnityEngine.Advertisements, which
// the scripts import but call nothing in). No real ad exists: a shown video reports that it was
// watched to the end, unless a test's own call sets another result.
namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public class PlacementContent
    {
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(System.Action<ShowResult> finished) => finished(Monetization.result);
    }

    public static class Monetization
    {
        static bool initialized;

        /// <summary>
        /// What each shown video reports; only tests set it.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent();
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
