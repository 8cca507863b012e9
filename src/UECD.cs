/// <summary>
/// Cool-down ids by the names the wing dialog uses; they are the host's cool-down ids
/// (UENetDef.COOL_TIME): a wing's single upgrade is its training, its break the upgrade.
/// </summary>
public class UECD
{
    public class COOLDOWN_ID
    {
        public const int CD_ID_SINGLE_WING_UPGRADE = UENetDef.COOL_TIME.CT_WING_TRAIN;
        public const int CD_ID_SINGLE_WING_BREAK = UENetDef.COOL_TIME.CT_WING_UPGRADE;
    }
}
