/// <summary>
/// Server-to-client team command the team module registers (code 1000, see UENetDef.S2CProtocol);
/// its handler reads nothing from it.
/// </summary>
public class UEGSS2CTeammatePos : UEGSCmd
{
    public UEGSS2CTeammatePos() : base((ushort)UENetDef.S2CProtocol.S2C_CMD_TEAM_POS) { }
}
