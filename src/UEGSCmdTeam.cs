
/// <summary>
/// Handles team commands from the game server. Only the player-in-team command changes state: it
/// updates another player's team state and head flag. The teammate-position and pickup handlers
/// cast their command and return 0.
/// </summary>
public class UEGSCmdTeam
{
    public static int On_GSCmd_Player_In_Team(UEGSCmd gsCmd)
    {
        UEGSS2CPlayerInTeam cmd = gsCmd as UEGSS2CPlayerInTeam;

        // An id with no matching player is ignored, and the handler returns 0.
        UEElsePlayer elsePlayer = UEGlobal.GetElsePlayer(cmd.id);

        if (null != elsePlayer)
        {
            // The head flag is touched only on an actual state change, after the new state is
            // stored.
            if (elsePlayer.TeamState != (UEElsePlayer.ELSEPLAYER_TEAMSTATE)cmd.state)
            {
                elsePlayer.TeamState = (UEElsePlayer.ELSEPLAYER_TEAMSTATE)cmd.state;
                elsePlayer.UpdateHeadTeamFlag();
            }
        }
        return 0;
    }

    public static int On_GSCmd_Team_Pos(UEGSCmd gsCmd)
    {
        UEGSS2CTeammatePos cmd = gsCmd as UEGSS2CTeammatePos;

        return 0;
    }

    public static int On_GSCmd_Team_Member_PickUp(UEGSCmd gsCmd)
    {
        UEGSS2CTeamMemberPickup cmd = gsCmd as UEGSS2CTeamMemberPickup;

        return 0;
    }

    public static void RegistGSCmdTeam(UEGSCmdHandler handler)
    {
        // A null handler registers nothing.
        if (null == handler)
            return;

        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.PLAYER_IN_TEAM, On_GSCmd_Player_In_Team);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.TEAM_POS, On_GSCmd_Team_Pos);
        handler.RegisterCmdHandler((int)UENetDef.GS_CMD.TEAMATE_PICKUP, On_GSCmd_Team_Member_PickUp);
    }
}
