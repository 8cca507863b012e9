/// <summary>
/// Server-to-client game command ids of the newer commands (the numbers UEGSCmd.CreateS2CCmd creates them by).
/// </summary>
public static class UEPROTOCOL
{
    public const ushort UEGSS2C_PLAYERTRANSFORM_INST_RESULT = 353;
    public const ushort UEGSS2C_PLAYERATRANSFORM_INST_INFO = 354;
    public const ushort UEGSS2C_PLAYERATRANSFORM_INST_KILL_INFO = 355;
    public const ushort UEGSS2C_RETURN_HONOR_INFO = 356;
    public const ushort UEGSS2C_RETURN_INTEGRAL = 357;
    public const ushort UEGSS2C_HORCRUX_LATTICE_UP_RE = 358;
    public const ushort UEGSS2C_HORCRUX_LATTICE_INFO = 359;
    public const ushort UEGSS2C_RETURN_STATUS = 360;
    public const ushort UEGSS2C_EQUIP_TRAIN_RE = 361;
    public const ushort UEGSS2C_EQUIP_ADVANCE_RE = 362;
    public const ushort UEGSS2C_MILITARY_TITLE_INFO = 363;
    public const ushort UEGSS2C_MILITARY_TITLE_UPGRADE_RE = 364;
    public const ushort UEGSS2C_MILITARY_TITLE_ADVANCE_RE = 365;
    public const ushort UEGSS2C_MILITARY_TITLE_UNLOCK_MEDAL_RE = 366;
    public const ushort UEGSS2C_MILITARY_TITLE_CHANGE = 367;
    public const ushort UEGSS2C_MILITARY_TITLE_INLAY_MEDAL_RE = 368;
    public const ushort UEGSS2C_MILITARY_TITLE_UNLAY_MEDAL_RE = 369;
    public const ushort UEGSS2C_MILITARY_MEDAL_UPGRADE_RE = 370;
    public const ushort UEGSS2C_MILITARY_MEDAL_DECOMPOSE_RE = 371;
    public const ushort UEGSS2C_USE_ITEM_RE = 372;
    public const ushort UEGSS2C_SERVANT_EQUIP_OP_RE = 373;
    public const ushort UEGSS2C_SERVANT_EQUIP_DECOMPOSE_RE = 374;
    public const ushort UEGSS2C_GENERAL_GROWTH_OP_RE = 375;
    public const ushort UEGSS2C_GENERAL_GROWTH_INFO = 376;
    public const ushort UEGSS2C_APOCALYPSEMAZEINFO = 377;
    public const ushort UEGSS2C_APOCALYPSEMAZERESULT = 378;
    public const ushort UEGSS2C_APOCALYPSEMAZEDROP = 379;
    public const ushort UEGSS2C_SEND_DETAIL_FIGHTVALUE = 380;
    public const ushort UEGSS2C_SELF_BASE_PROP = 381;
    public const ushort UEGSS2C_ACTIVE_GENERAL_GROWTH_RE = 382;
}
