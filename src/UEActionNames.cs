using BelraVex;

/// <summary>
/// Action names (abbreviations in the model data) of players and NPCs, and the actions of special
/// moves.
/// </summary>
public class UEActionNames
{
    /// <summary>
    /// The name the player's action has in the model data: the action's own name; null for an
    /// id that names no action.
    /// </summary>
    public string GetPlayerActionName(int action)
    {
        return System.Enum.GetName(typeof(UEPlayerDef.PLAYER_ACTION), action);
    }

    /// <summary>
    /// The same for an NPC's action.
    /// </summary>
    public string GetNPCActionName(int action)
    {
        return System.Enum.GetName(typeof(UENPCDef.NPC_ACTION), action);
    }

    public string GetNPCActionName(UENPCDef.NPC_ACTION action)
    {
        return GetNPCActionName((int)action);
    }

    /// <summary>
    /// The action a rider of a wedding parade plays for the path's special move.
    /// </summary>
    public UEPlayerDef.PLAYER_ACTION GetParadeAction(SPECIAL_MOVE flag, bool isGroom, int gender, int otherGender)
    {
        // on the plain way both riders stand in the car
        if (flag == SPECIAL_MOVE.SPECIAL_PM_NONE)
        {
            return UEPlayerDef.PLAYER_ACTION.ACT_STAND;
        }
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// The mount's action that matches a rider's action: the one of the same name; ACT_INVALID
    /// when the mount has none.
    /// </summary>
    public UENPCDef.NPC_ACTION GetPlayerToMountAtcion(UEPlayerDef.PLAYER_ACTION action)
    {
        UENPCDef.NPC_ACTION mountAction;
        return System.Enum.TryParse(action.ToString(), out mountAction) ? mountAction : UENPCDef.NPC_ACTION.ACT_INVALID;
    }
}
