#if UNITY_ANDROID || (UNITY_IOS && !NO_GPGS)


namespace GooglePlayGames
{
    public class PluginVersion
    {
        /// <summary>
        /// The version integer for this client version.  This will never decrease, but not all
        /// versions will be published in the Assets Store or SDK.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// The string version for this client version.  It includes the major, minor version and
        /// revision in the format: d.dd.dd
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// Defines the minimum GMS Core version code that must be present on Android.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
#endif
