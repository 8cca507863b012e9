using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MIDAS_CONFIG : DATA_CONFIG
{
    public float goldfactor;
    public int[] midas_cost_cash;
    public int[] midas_get_money;

    public override void load_data(BinaryReader br)
    {
        goldfactor = br.ReadSingle();
        midas_cost_cash = new int[br.ReadInt32()];
        for (int i = 0; i < midas_cost_cash.Length; i++)
        {
            midas_cost_cash[i] = br.ReadInt32();
        }
        midas_get_money = new int[br.ReadInt32()];
        for (int i = 0; i < midas_get_money.Length; i++)
        {
            midas_get_money[i] = br.ReadInt32();
        }
    }
}
