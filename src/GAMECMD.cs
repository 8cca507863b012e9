/// <summary>
/// Duel game command codes. Values are the codes of UENetDef.S2CProtocol.
/// </summary>
public enum GAMECMD
{
    GSC_DUEL_RECV_REQUEST = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_RECV_REQUEST,
    GSC_DUEL_REJECT_REQUEST = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_REJECT_REQUEST,
    GSC_DUEL_PREPARE = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_PREPARE,
    GSC_DUEL_CANCEL = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_CANCEL,
    GSC_DUEL_START = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_START,
    GSC_DUEL_START_ELSE = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_START_ELSE,
    GSC_DUEL_RESULT = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_RESULT,
    GSC_DUEL_BROADCAST_INFO = (int)UENetDef.S2CProtocol.S2C_CMD_DUEL_BROADCAST_INFO,
}
