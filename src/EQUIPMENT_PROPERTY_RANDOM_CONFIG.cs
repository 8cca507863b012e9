/*
 * Reads six int arrays in sequence. Each array is a 32-bit length followed by that many 32-bit
 * values, so every array's length sits right after the previous array's last value.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class EQUIPMENT_PROPERTY_RANDOM_CONFIG : DATA_CONFIG
{
    public int[] hp_point;
    public int[] def_point;
    public int[] hit_point;
    public int[] jouk_point;
    public int[] dmg_var_point;
    public int[] dmg_max_point;

    public override void load_data(BinaryReader br)
    {
        // For example, a count of 2 followed by 5 and 7 makes hp_point {5, 7} and leaves the
        // reader at def_point's count. A count of 0 gives an empty array and reads no values for
        // it.
        hp_point = new int[br.ReadInt32()];
        for (int i = 0; i < hp_point.Length; i++)
        {
            hp_point[i] = br.ReadInt32();
        }
        def_point = new int[br.ReadInt32()];
        for (int i = 0; i < def_point.Length; i++)
        {
            def_point[i] = br.ReadInt32();
        }
        hit_point = new int[br.ReadInt32()];
        for (int i = 0; i < hit_point.Length; i++)
        {
            hit_point[i] = br.ReadInt32();
        }
        jouk_point = new int[br.ReadInt32()];
        for (int i = 0; i < jouk_point.Length; i++)
        {
            jouk_point[i] = br.ReadInt32();
        }
        dmg_var_point = new int[br.ReadInt32()];
        for (int i = 0; i < dmg_var_point.Length; i++)
        {
            dmg_var_point[i] = br.ReadInt32();
        }
        dmg_max_point = new int[br.ReadInt32()];
        for (int i = 0; i < dmg_max_point.Length; i++)
        {
            dmg_max_point[i] = br.ReadInt32();
        }
    }
}
