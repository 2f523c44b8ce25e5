// Stand-in for the Chartboost ad service (ChartboostSDK). No ad is ever cached or shown here:
// hasInterstitial answers no, and caching or showing an interstitial only logs.
namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static bool hasInterstitial(CBLocation location) { return false; }
        public static void cacheInterstitial(CBLocation location) { UnityEngine.Debug.Log("Chartboost: cache interstitial at " + location); }
        public static void showInterstitial(CBLocation location) { UnityEngine.Debug.Log("Chartboost: show interstitial at " + location); }
    }
}
