namespace BelraVex
{
    /// <summary>
    /// State of the scene loader (UECompressedSceneAssetMan).
    /// </summary>
    public enum SCENE_LOADING_STATE
    {
        NONE = 0,
        SCENE_BUNDLE_LOADING = 1,
        SCENE_BUNDLE_LOADED = 2,
        SCENE_BUNDLE_CHANGED_LOADING = 3,
        SCENE_BUNDLE_CHANGE_LOADED = 4,
        SCENE_LOADING = 5,
        SCENE_LOADED = 6,
    }
}
