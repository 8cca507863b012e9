namespace GNET
{
    /// <summary>
    /// Handler state masks (PrtclState bits): 2 = in game, 3 = at login and in game.
    /// </summary>
    public enum HANDLER_LEVEL
    {
        HANDLER_LEVEL_2 = 2,
        HANDLER_LEVEL_3 = 3
    }
}
