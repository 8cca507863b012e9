using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MOUNT_EQUIP_UPGRADE_CONFIG : DATA_CONFIG
{
    public int[] need_exp;

    public override void load_data(BinaryReader br)
    {
        need_exp = new int[br.ReadInt32()];
        for (int i = 0; i < need_exp.Length; i++)
        {
            need_exp[i] = br.ReadInt32();
        }
    }
}
