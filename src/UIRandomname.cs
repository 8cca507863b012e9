using System;

/// <summary>
/// Random role names: the ones the server sent (GetRandomRoleName_Re fills the game's cache).
/// </summary>
public static class UIRandomname
{
    /// <summary>
    /// Takes the next cached name. With none left it asks the server for more (in the world only,
    /// as the rename dialog does) and gives an empty name until the reply refills the cache.
    /// </summary>
    public static string GetRandomName()
    {
        SyraTix game = UEGlobal.GetGame();
        if (game != null && game.CacheRoleName != null)
        {
            while (game.CacheRoleName.Count > 0)
            {
                string name = game.CacheRoleName.Dequeue();
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
        }
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESession session = UEGlobal.GetSession();
        if (host != null && session != null && session.IsSessionGameState())
        {
            UEC2SDlv.GetRandomRoleName(host.CID, (byte)host.Gender);
        }
        return string.Empty;
    }
}
