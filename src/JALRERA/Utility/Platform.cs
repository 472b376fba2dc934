/*
 * Holds fixed app settings: names, version, contact and link addresses, share text, JSON feed
 * addresses, per-platform ad pages and the asset bundle CDN base. Platform reduces the running
 * platform to one of two names, "Android" or "iOS", and the ad page dictionary uses the same two
 * names as its keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JALRERA.Utility
{
    public static class AppData
    {
        static public string APP_NAME_SHORT = "ある恋（農）";
        static public string APP_NAME_FULL = "ある恋 〜農場編〜";
        /// <summary>
        /// バージョンID
        /// </summary>
        static public string BUNDLE_VERSION = "1.1.0";

        static public string MAIL_SUPPORT = "support@studio.example";

        static public string URL_SQ_INC = "https://studio.example/";
        static public string URL_TWITTER = "https://twitter.com/example_studio";
        static public string URL_APP_PAGE = "https://studio.example/app/";
        static public string URL_APP_DOWNLOAD = "https://studio.example/app/DL.html";
        static public string URL_APP_STORE = "https://apps.studio.example/html/app_farm.html";
        static public string URL_IMAGE_ICON = "https://apps.studio.example/icons/app_farm_large.png";
        static public string SCHEME_TWITTER = "twitter://user?id=000000000000000000";

        static public string SHARE_HASH_TAG = "#ある恋";
        static public string SHARE_TEXT = "簡単タップゲームでイケメンシェフと恋仲に。\n" + "イケメン声優のCVにも注目！";

        static public string URL_SINARIO_WRITER = "http://writer.example/";
        static public string URL_CV_TWOFIVE = "http://voice-agency.example/";
        static public string URL_CV_TWITTER = "https://twitter.com/example_voice";
        static public string SCHEME_CV_TWITTER = "twitter://user?id=0000000000";

        static public string URL_JSON_INFO = "https://studio.example/app/info/information.json";

        static public string URL_JSON_SQAPPS = "https://apps.studio.example/json/apps.json";
        static public string URL_JSON_SQBANNERS = "https://apps.studio.example/json/banners.json";

        static public string URL_JSON_PR_APP = "https://farm.studio.example/json/app_pr.json";

        /// <summary>
        /// Keys match what Platform.OS returns, so URL_AMOAD_NATIVES[Platform.OS] picks the page
        /// for the running device.
        /// </summary>
        static public Dictionary<string, string> URL_AMOAD_NATIVES = new Dictionary<string, string>()
        {
            { "iOS", "https://farm.studio.example/html/amoad/native_ios.html" },  
            { "Android", "https://farm.studio.example/html/amoad/native_android.html" },  
        };

        /// <summary>
        /// Built on each read as the text, a line break, then the hash tag and download link
        /// separated by a space.
        /// </summary>
        static public string SHARE_MESSAGE
        {
            get
            {
                return string.Format("{0}\n{1} {2}", SHARE_TEXT, SHARE_HASH_TAG, URL_APP_DOWNLOAD);
            }
        }

        // For CDN
        static public string ASSETBUNDLE_VER = "/AssetBundles2/";
        /// <summary>
        /// Static fields initialize in textual order, so ASSETBUNDLE_VER is already set here;
        /// changing ASSETBUNDLE_VER later does not update this string.
        /// </summary>
        static public string URL_ASSETBUNDLE = "https://cdn.studio.example/farm" + ASSETBUNDLE_VER;
    }

    public static class Platform
    {
        public static string OS
        {
            get
            {
                // Every platform other than Android, including the editor, is reported as iOS.
                return Application.platform == RuntimePlatform.Android ? "Android" : "iOS";
            }
        }

        public static bool IsAndroid
        {
            get
            {
                // Compares against the same literal that OS returns.
                return OS == "Android";
            }
        }
    }
}
