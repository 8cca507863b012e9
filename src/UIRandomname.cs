using System;
using System.Collections.Generic;

/// <summary>
/// Random role names: the ones the server sent (GetRandomRoleName_Re fills the game's cache), else
/// the local generator's: a first and a last name part, from the part lists beside the language
/// lists (one part a line), joined into a name that passes the role-name rules.
/// </summary>
public static class UIRandomname
{
    public const string FIRST_PARTS_PATH = "Config&Language&random_name_first";
    public const string LAST_PARTS_PATH = "Config&Language&random_name_last";

    private static List<string> msFirstParts = null;
    private static List<string> msLastParts = null;

    /// <summary>
    /// Takes the next cached name. With none left it asks the server for more (in the world only,
    /// as the rename dialog does) and makes one locally.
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
        return MakeName();
    }

    /// <summary>
    /// One of the part pairs that make a name of 2 to the longest allowed characters, without
    /// blanks and not a bad name; empty when no pair does.
    /// </summary>
    private static string MakeName()
    {
        if (msFirstParts == null)
        {
            msFirstParts = new List<string>();
            msLastParts = new List<string>();
            SyraTix.LoadWordList(FIRST_PARTS_PATH, msFirstParts);
            SyraTix.LoadWordList(LAST_PARTS_PATH, msLastParts);
        }
        List<string> names = new List<string>();
        for (int i = 0; i < msFirstParts.Count; i++)
        {
            for (int j = 0; j < msLastParts.Count; j++)
            {
                string name = msFirstParts[i] + msLastParts[j];
                if (name.Length > 1 && name.Length <= UEDistrictConf.GetMaxNameLen() && UEGlobal.CheckNameBadWords(name))
                {
                    names.Add(name);
                }
            }
        }
        return names.Count > 0 ? names[UnityEngine.Random.Range(0, names.Count)] : string.Empty;
    }
}
