namespace BelraVex
{
    /// <summary>
    /// State of the start-up bundle pretreatment (UEBundlePretreatment).
    /// </summary>
    public enum BUNDLE_PRETREATMENT_STATE
    {
        NONE = 0,
        LOADING_DEPDENT_BUNDLE = 1,
        LOADING_BUNDLE = 2,
        LOADING_FAILED = 3,
        FINISHED = 4,
    }
}
