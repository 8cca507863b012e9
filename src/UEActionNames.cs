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
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// The mount's action that matches a rider's action.
    /// </summary>
    public UENPCDef.NPC_ACTION GetPlayerToMountAtcion(UEPlayerDef.PLAYER_ACTION action)
    {
        throw new System.NotImplementedException();
    }
}
