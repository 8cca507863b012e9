/// <summary>
/// Command codes the kill-info panel switches on, as constants.
/// </summary>
public static class UENetCmdType
{
    /// <summary>
    /// Each code is the protocol enum value cast to ushort, which keeps it a compile-time constant
    /// that a switch on a command code can use as a case label.
    /// </summary>
    public const ushort UEGS_CMD_CHAOS_WAR_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_CHAOS_WAR_INFO;
    public const ushort UEGS_CMD_BATTLE_KILL_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_BATTLE_KILL_INFO;
    public const ushort UEGS_CMD_ARENA_KILL_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_ARENA_KILL_INFO;
    public const ushort UEGS_CMD_BLOODARENA_KILL_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_BLOODARENA_KILL_INFO;
    /// <summary>
    /// The name leaves out the INST that its protocol's name has.
    /// </summary>
    public const ushort UEGS_CMD_PLAYER_TRANSFORM_KILL_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_PLAYER_TRANSFORM_INST_KILL_INFO;
}
