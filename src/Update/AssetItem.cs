namespace Update
{
    /// <summary>
    /// One file to download: its path under the update folder.
    /// </summary>
    public class AssetItem
    {
        public string AssetPath { get; set; }
    }
}
