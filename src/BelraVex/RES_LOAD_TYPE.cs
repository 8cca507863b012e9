namespace BelraVex
{
    /// <summary>
    /// Where resources are loaded from (UEPlatform.Platform.CurResLoadType).
    /// </summary>
    public enum RES_LOAD_TYPE
    {
        // Resources folder, the editor mode
        RESLOAD_FROM_RESOURCES = 0,
        // asset bundles under persistentDataPath/Update, falling back to streaming assets
        RESLOAD_FROM_BUNDLE = 1,
    }
}
