using System;

/// <summary>
/// Random role names: the ones the server sent (GetRandomRoleName_Re fills the game's cache).
/// </summary>
public static class UIRandomname
{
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
        throw new NotImplementedException();
    }
}
