namespace BelraVex
{
    /// <summary>
    /// How long a loaded asset stays in memory. Ordered by lifetime: an asset's stay type only
    /// rises (UEAsset.SetStayType), and stay types after SLEF_LIFE are preloaded with their bundle.
    /// </summary>
    public enum ASSET_STAY_TYPE
    {
        // freed once nobody uses it (after the release delay)
        USE_LIFE = 0,
        // kept by its owner's own life
        SLEF_LIFE = 1,
        // kept until the scene is left
        SCENE_LIEF = 2,
        // kept for the game on the faster loading levels
        GAME_LIEF_HIGH_PERFORMANCE = 3,
        // never freed
        GAME_LIFE = 4,
    }
}
