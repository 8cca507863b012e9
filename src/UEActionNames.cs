using BelraVex;

/// <summary>
/// Action names (abbreviations in the model data) of players and NPCs, and the actions of special
/// moves.
/// </summary>
public class UEActionNames
{
    public string GetPlayerActionName(int action)
    {
        throw new System.NotImplementedException();
    }

    public string GetNPCActionName(int action)
    {
        throw new System.NotImplementedException();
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
