/// <summary>
/// Command codes the command classes pass to UEGSCmd, as constants.
/// </summary>
public static class UEPROTOCOL
{
    /// <summary>
    /// Each constant is fixed at build time from its S2CProtocol member, so renumbering the enum
    /// moves the code with it; as the cast is of a constant, an enum value beyond 0 to 65535 stops
    /// the build instead of wrapping.
    /// </summary>
    public const ushort UEGSS2C_PLAYERTRANSFORM_INST_RESULT = (ushort)UENetDef.S2CProtocol.S2C_CMD_PLAYER_TRANSFORM_INST_RESULT;
    /// <summary>
    /// This constant and the next are named PLAYERATRANSFORM, the one above PLAYERTRANSFORM; all
    /// three take PLAYER_TRANSFORM_INST members.
    /// </summary>
    public const ushort UEGSS2C_PLAYERATRANSFORM_INST_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_PLAYER_TRANSFORM_INST_INFO;
    public const ushort UEGSS2C_PLAYERATRANSFORM_INST_KILL_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_PLAYER_TRANSFORM_INST_KILL_INFO;
    /// <summary>
    /// The INFO constant takes the enum's INFO_RE member, and UP_RE takes the plain LATTICE_RE one,
    /// so search by the enum name, not the constant's.
    /// </summary>
    public const ushort UEGSS2C_HORCRUX_LATTICE_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_HORCRUX_LATTICE_INFO_RE;
    public const ushort UEGSS2C_HORCRUX_LATTICE_UP_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_HORCRUX_LATTICE_RE;
    public const ushort UEGSS2C_RETURN_HONOR_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_RETURN_HONOR_INFO;
    public const ushort UEGSS2C_RETURN_INTEGRAL = (ushort)UENetDef.S2CProtocol.S2C_CMD_RETURN_INTEGRAL;
    /// <summary>
    /// The constant drops the UPDATE_ word of its enum member.
    /// </summary>
    public const ushort UEGSS2C_RETURN_STATUS = (ushort)UENetDef.S2CProtocol.S2C_CMD_UPDATE_RETURN_STATUS;
    public const ushort UEGSS2C_EQUIP_TRAIN_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_EQUIP_TRAIN_RE;
    public const ushort UEGSS2C_EQUIP_ADVANCE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_EQUIP_ADVANCE_RE;
    /// <summary>
    /// This military title constant takes the host medal info member, S2C_CMD_HOST_MEDAL_INFO.
    /// </summary>
    public const ushort UEGSS2C_MILITARY_TITLE_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_HOST_MEDAL_INFO;
    public const ushort UEGSS2C_MILITARY_TITLE_UPGRADE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UPGRADE_RE;
    public const ushort UEGSS2C_MILITARY_TITLE_ADVANCE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_ADVANCE_RE;
    public const ushort UEGSS2C_MILITARY_TITLE_UNLOCK_MEDAL_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UNLOCK_MEDAL_RE;
    public const ushort UEGSS2C_MILITARY_TITLE_CHANGE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_CHANGE;
    public const ushort UEGSS2C_MILITARY_TITLE_INLAY_MEDAL_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_INLAY_MEDAL_RE;
    public const ushort UEGSS2C_MILITARY_TITLE_UNLAY_MEDAL_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_TITLE_UNLAY_MEDAL_RE;
    public const ushort UEGSS2C_MILITARY_MEDAL_UPGRADE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_MEDAL_UPGRADE_RE;
    public const ushort UEGSS2C_MILITARY_MEDAL_DECOMPOSE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_MILITARY_MEDAL_DECOMPOSE_RE;
    /// <summary>
    /// Named _RE here, its enum member ends in _RESULT.
    /// </summary>
    public const ushort UEGSS2C_USE_ITEM_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_USE_ITEM_RESULT;
    public const ushort UEGSS2C_SERVANT_EQUIP_OP_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_SERVANT_EQUIP_OP_RE;
    public const ushort UEGSS2C_SERVANT_EQUIP_DECOMPOSE_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_SERVANT_EQUIP_DECOMPOSE_RE;
    /// <summary>
    /// The three maze constants take the APOCALYPSE members, which carry no MAZE in their names.
    /// </summary>
    public const ushort UEGSS2C_APOCALYPSEMAZEINFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_APOCALYPSE_INFO;
    public const ushort UEGSS2C_APOCALYPSEMAZERESULT = (ushort)UENetDef.S2CProtocol.S2C_CMD_APOCALYPSE_RE;
    public const ushort UEGSS2C_APOCALYPSEMAZEDROP = (ushort)UENetDef.S2CProtocol.S2C_CMD_APOCALYPSE_DROP;
    /// <summary>
    /// The growth, fight value and base prop codes down to the end each take the enum member of the
    /// same name, but for the UEGSS2C_ and S2C_CMD_ prefixes.
    /// </summary>
    public const ushort UEGSS2C_GENERAL_GROWTH_OP_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_GENERAL_GROWTH_OP_RE;
    public const ushort UEGSS2C_GENERAL_GROWTH_INFO = (ushort)UENetDef.S2CProtocol.S2C_CMD_GENERAL_GROWTH_INFO;
    public const ushort UEGSS2C_SEND_DETAIL_FIGHTVALUE = (ushort)UENetDef.S2CProtocol.S2C_CMD_SEND_DETAIL_FIGHTVALUE;
    public const ushort UEGSS2C_SELF_BASE_PROP = (ushort)UENetDef.S2CProtocol.S2C_CMD_SELF_BASE_PROP;
    public const ushort UEGSS2C_ACTIVE_GENERAL_GROWTH_RE = (ushort)UENetDef.S2CProtocol.S2C_CMD_ACTIVE_GENERAL_GROWTH_RE;
}
