// Stand-in for Together.TGSDK (the TGSDK ad plug-in): ads never load or show: preloading reports failure, CouldShowAd is false, ShowAd reports failure.
using System;

namespace Together
{
    public class TGSDK
    {
        const string NoAds = "no ads in this build";

        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        /// <summary>
        /// Ignores the app id and sets nothing up, unlike the plug-in, which starts its ad service
        /// with it.
        /// </summary>
        public static void Initialize(string appid) { }

        public static void PreloadAd()
        {
            if (PreloadAdFailedCallback != null) PreloadAdFailedCallback(NoAds);
        }

        public static bool CouldShowAd(string scene)
        {
            return false;
        }

        public static void ShowAd(string scene)
        {
            if (AdShowFailedCallback != null) AdShowFailedCallback(scene, string.Empty, NoAds);
        }
    }
}
