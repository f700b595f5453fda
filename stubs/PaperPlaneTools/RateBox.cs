// Stand-in for the PaperPlaneTools rate-box plugin: a plain replacement so the game's scripts run;
// not the real plugin. Only the store address and the Alert type that IAlertPlatformAdapter names.
using UnityEngine;

namespace PaperPlaneTools
{
    /// <summary>
    /// The alert an IAlertPlatformAdapter shows; nothing in the game builds one.
    /// </summary>
    public class Alert
    {
    }

    public class RateBox
    {
        /// <summary>
        /// The store page of the app for the running platform: Google Play by bundle id on Android,
        /// the App Store by app id on iPhone, the Google Play web page elsewhere.
        /// </summary>
        public static string GetStoreUrl(string appId, string bundleId)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "market://details?id=" + bundleId;
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "itms-apps://itunes.apple.com/app/id" + appId;
            }
            return "https://play.google.com/store/apps/details?id=" + bundleId;
        }
    }
}
