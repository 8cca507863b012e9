using System.Collections.Generic;

/// <summary>
/// Pre-caches the assets the game lists per id (GamePreCacheList config) before they are needed.
/// </summary>
public static class UEPreCacheMan
{
    /// <summary>
    /// The game-wide pre-cache lists, set by SyraTixPreCacheConfig.
    /// </summary>
    public static class GamePreCacheMan
    {
        public static Dictionary<int, PreCacheInfo> DicCacheInfo = new Dictionary<int, PreCacheInfo>();
    }

    /// <summary>
    /// Starts caching every item of the list with that id; false when there is no such list.
    /// </summary>
    public static bool PreCacheInGame(GAME_PRECACHE_DEFINE id)
    {
        PreCacheInfo info;
        if (GamePreCacheMan.DicCacheInfo == null || !GamePreCacheMan.DicCacheInfo.TryGetValue((int)id, out info))
        {
            BelraVex.UELogMan.LogError("no game precache list of id: " + (int)id, BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }
        for (int i = 0; i < info.LstCache.Count; i++)
        {
            info.LstCache[i].BeginCache();
        }
        return true;
    }
}
