namespace Update
{
    /// <summary>
    /// Compares the installed version with the one the version server offers.
    /// </summary>
    public class VersionMan
    {
        public AssetVersion LocalVersion { get; private set; }
        public AssetVersion ServerVersion { get; private set; }

        public VersionMan()
        {
            LocalVersion = new AssetVersion();
            ServerVersion = new AssetVersion();
        }

        public void Reset()
        {
            LocalVersion.Clear();
            ServerVersion.Clear();
        }

        /// <summary>
        /// The installed package can take the server's resources: the package versions agree.
        /// </summary>
        public bool IsTheRightPackage()
        {
            return LocalVersion.SepVersion == ServerVersion.SepVersion;
        }

        public bool NeedUpdate()
        {
            return AssetVersion.IsLess(LocalVersion, ServerVersion);
        }
    }
}
