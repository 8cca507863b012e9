/// <summary>
/// Holds duel cash and VIP gift values, settable only inside the class, plus a prepare counter and
/// the duel state names.
/// </summary>
public class UEHostDuel
{
    public int CashAdd { get; private set; }
    public int VipGiftReceived { get; private set; }
    UECounter mCntPrepare = new UECounter();
    public UEHostDuel()
    {
    }
    public void Tick(uint deltime)
    {

    }
    public enum DUEL_STATE
    {
        DUEL_STATE_NONE,
        DUEL_STATE_PREPARE,
        DUEL_STATE_FIGHTING,
    }
}
