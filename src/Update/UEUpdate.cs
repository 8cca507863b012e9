using UEPlatform;

namespace Update
{
    /// <summary>
    /// Names and addresses of the files the client fetches before login: the version file, the
    /// server list and the notices. The hosts come from the platform settings.
    /// </summary>
    public static class UEUpdate
    {
        // server list name when the settings name none; the package ships ServerList/jymf
        private const string DEFAULT_GAME_NAME = "jymf";

        public static string VersionName = "version";

        /// <summary>
        /// Base name of the server list file (the settings' JYMFFileName, if set).
        /// </summary>
        public static string GameName
        {
            get { return string.IsNullOrEmpty(Platform.JYMFFileName) ? DEFAULT_GAME_NAME : Platform.JYMFFileName; }
        }

        /// <summary>
        /// Folder URL of the server list, the skip-grab file and the notices.
        /// </summary>
        public static string GetNoticeAndServerListPath()
        {
            return "http://" + Platform.ServerListUrl + ":" + Platform.ServerListPort + "/";
        }

        /// <summary>
        /// Folder URL of the version file.
        /// </summary>
        public static string GetVersionUpdatePath()
        {
            return "http://" + Platform.VersionServerUrl + ":" + Platform.VersionServerPort + "/";
        }
    }
}
