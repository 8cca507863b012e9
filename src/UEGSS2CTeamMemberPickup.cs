/// <summary>
/// Server-to-client team command the team module registers (code 1001, see UENetDef.S2CProtocol);
/// its handler reads nothing from it.
/// </summary>
public class UEGSS2CTeamMemberPickup : UEGSCmd
{
    public UEGSS2CTeamMemberPickup() : base((ushort)UENetDef.S2CProtocol.S2C_CMD_TEAMATE_PICKUP) { }
}
