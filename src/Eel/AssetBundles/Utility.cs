/*
 * Shared constants and the settings instance for the AssetBundle code, plus a mapping from the
 * running platform to a name for bundle folders. GetPlatformName passes Application.platform to a
 * switch covering five player platforms.
 */
using UnityEngine;

namespace Eel.AssetBundles
{
    public class Utility
    {
        /// <summary>
        /// Config.Save writes the settings file under this name in the streaming assets folder.
        /// </summary>
        public const string configFileName = "configure";
        public const string buildVersionFileName = "build_number";
        /// <summary>
        /// Key that Config.Save passes to AssetMgr.Encryption.
        /// </summary>
        public const string configFilePsw = "<CONFIG_FILE_PASSWORD>";
        public const string DownloadRecordStr = "DownloadRecord";

        /// <summary>
        /// Single static Config, created when Utility's static fields are initialized.
        /// </summary>
        public static Config config = new Config(true);

        /// <summary>
        /// Returns "Android", "iOS", ...
        /// </summary>
        public static string GetPlatformName()
        {
            return GetPlatformForAssetBundles(Application.platform);
        }

        static string GetPlatformForAssetBundles(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.Android: return "Android";
                case RuntimePlatform.IPhonePlayer: return "iOS";
                case RuntimePlatform.WebGLPlayer: return "WebGL";
                case RuntimePlatform.WindowsPlayer: return "Windows";
                case RuntimePlatform.OSXPlayer: return "OSX";
            }
            // Any other platform, editor platforms such as WindowsEditor included, gets null, so
            // GetPlatformName can return null.
            return null;
        }

        public static string GetStreamingPath_For_WWW()
        {
            // Returns the streaming assets path as it is, with no URL scheme prepended.
            return "" + Application.streamingAssetsPath;
        }
    }
}
