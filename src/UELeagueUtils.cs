using GNET.Rpcdata;

/// <summary>League helpers shared by the protocol handlers and the league dialogs.</summary>
public static class UELeagueUtils
{
    /// <summary>The player (loaded object) is no longer in a league.</summary>
    public static void ClearPlayerLeague(UEPlayer player)
    {
        if (player == null)
        {
            return;
        }
        player.SetLeague(null);
        player.LeagueCaste = LEAGUE_CASTES.CASTE_RESERVE;
    }

    /// <summary>Whether the host's caste holds that right in the host league's rights table.</summary>
    public static bool DoHostHaveRight(LEAGUE_RIGHTS right)
    {
        UELeague league = UEGlobal.GetHostLeague();
        if (league == null || league.GetDetail() == null)
        {
            return false;
        }
        LEAGUE_CASTES caste = league.GetDetail().GetCaste(UEGlobal.GetHostPlayerID());
        return (league.GetDetail().GetRights(caste) & (int)right) != 0;
    }

    public static string GetCasteName(int caste)
    {
        return UEGlobal.GetString("LEAGUE_CASTE_" + ((LEAGUE_CASTES)caste).ToString());
    }

    /// <summary>
    /// The text of a league record: the category's string with the role's name; empty when the
    /// category has no text. With bFriendGo the name is a link to the role.
    /// </summary>
    public static string FormatLeagueMessage(LeagueMessageInfo info, bool bFriendGo)
    {
        if (info == null)
        {
            return string.Empty;
        }
        string format = UEGlobal.GetString(((LEAGUE_MESSAGE_CATEGORY)info.category).ToString());
        if (string.IsNullOrEmpty(format))
        {
            return string.Empty;
        }
        string name = UEGlobal.GetPlayerName(info.roleid, false) ?? string.Empty;
        if (bFriendGo && !string.IsNullOrEmpty(name))
        {
            name = "[url=" + info.roleid + "]" + name + "[/url]";
        }
        return string.Format(format, name);
    }
}
