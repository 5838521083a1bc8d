// Stand-in for the legacy Unity Ads API (UnityEngine.Advertisements): initializes, never shows anything itself.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public static class Advertisement
    {
        public static bool isShowing
        {
            get { return false; }
        }

        public static void Initialize(string gameId)
        {
            Debug.Log("Unity Ads initialized: " + gameId);
        }
    }
}
