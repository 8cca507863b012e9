/// <summary>
/// The mount cool-downs by the names the mount dialog uses; the ids are the host's cool-down ids
/// (UENetDef.COOL_TIME): blessing is the mount's training, the break its upgrade.
/// </summary>
public enum enumCOOLDOWN_INDEX
{
    COOLDOWN_INDEX_MOUNT_BLESS = UENetDef.COOL_TIME.CT_MOUNT_TRAIN,
    COOLDOWN_INDEX_MOUNT_BREAK = UENetDef.COOL_TIME.CT_MOUNT_UPGRADE,
}
