// Stand-in for the StartApp ad SDK (StartApp.StartAppWrapper): only the members that AdsManager
// and Test call. No network: an ad loads when asked, and showing one logs it.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        private static bool adLoaded;

        public static void init()
        {
            Debug.Log("StartApp: initialised");
        }

        public static void loadAd()
        {
            adLoaded = true;
        }

        public static void showAd()
        {
            if (adLoaded)
            {
                adLoaded = false;
                Debug.Log("StartApp: interstitial shown");
            }
        }

        public static void addBanner()
        {
            Debug.Log("StartApp: banner shown");
        }

        public static void removeBanner()
        {
            Debug.Log("StartApp: banner removed");
        }

        /// <summary>
        /// Shows the loaded ad as the exit ad; true when one was shown, so the app stays open.
        /// </summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!adLoaded)
                return false;
            adLoaded = false;
            Debug.Log("StartApp: exit ad shown for " + gameObjectName);
            return true;
        }
    }
}
