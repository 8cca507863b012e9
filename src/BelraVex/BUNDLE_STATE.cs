namespace BelraVex
{
    /// <summary>
    /// Kind of a bundle in the bundle map: whether others depend on it and whether it may be
    /// unloaded.
    /// </summary>
    public enum BUNDLE_STATE
    {
        NO_DEPENDENT_PACKAGE = 0,
        DEPENDENT_PACKAGE = 1,
        NOT_UNLOAD_NO_DEPENDENT_PACKAGE = 2,
        NOT_UNLOAD_DEPENDENT_PACKAGE = 3,
        NOT_UNLOAD_AND_LOADASSET_DEPENDENT_PACKAGE = 4,
        UI_ATLAS_NO_DEPENDENT_PACKAGE = 5,
    }
}
