// Stand-in helper: clears the SDK stand-ins' static state between host runs / tests.
namespace UnityEngine
{
    internal static class SdkStandIns
    {
        internal static void Reset()
        {
            Purchasing.UnityPurchasing.deliverPurchasesForTests = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }
    }
}
