// Stand-ins for the ad networks (not rebuilt): Unity Ads, Heyzap and AdMob. Each keeps whether it
// was started, whether an ad is loaded, how many were shown and which banner shows; it loads and
// shows only after a start.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static int shown;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        /// <summary>
        /// In this stub the network is ready as soon as it is initialized. In Unity Ads, IsReady
        /// tells whether an ad has loaded, which comes after Initialize.
        /// </summary>
        public static bool IsReady() => isInitialized;

        public static void Show()
        {
            if (IsReady())
                shown++;
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options) => started = true;
    }

    public static class HZInterstitialAd
    {
        static bool loaded;
        public static int shown;

        public static void Fetch() => loaded = HeyzapAds.started;

        public static void Show()
        {
            if (loaded)
                shown++;
            loaded = false;
        }
    }
}

namespace admob
{
    public enum AdSize
    {
        Banner,
        MediumRectangle,
        SmartBanner
    }

    public enum AdPosition
    {
        TOP_CENTER,
        BOTTOM_CENTER,
        BOTTOM_RIGHT
    }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public bool started, interstitialLoaded;
        public int shown;
        public string banner;

        public static Admob Instance() => instance;

        public void initAdmob(string bannerId, string interstitialId) => started = true;
        public void setTesting(bool testing) { }
        public void loadInterstitial() => interstitialLoaded = started;
        public bool isInterstitialReady() => interstitialLoaded;

        public void showInterstitial()
        {
            if (interstitialLoaded)
                shown++;
            interstitialLoaded = false;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY)
        {
            if (started)
                banner = size + " at " + position;
        }

        public void removeBanner() => banner = null;
    }
}
