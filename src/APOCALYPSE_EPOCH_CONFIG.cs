/*
 * Fills a fixed-layout record from a binary reader: a 10 by 5 grid of Int32 values read row by
 * row, then one Int32 count, then a 5 by 2 grid. That is 61 values of 4 bytes, 244 bytes in all.
 */
using System.IO;
public class APOCALYPSE_EPOCH_CONFIG : DATA_CONFIG
{
    public int[,] epoch_monster_config_id = new int[10, 5];
    public int level_interval_num;
    public int[,] level_interval = new int[5, 2];

    public override void load_data(BinaryReader br)
    {
        int i, j;
        // Row-major order: [0,0] to [0,4] come first, then [1,0]. Swapping the two loops would
        // place the same bytes in different cells.
        for (i = 0; i < epoch_monster_config_id.GetLength(0); i++)
        {
            for (j = 0; j < epoch_monster_config_id.GetLength(1); j++)
            {
                epoch_monster_config_id[i, j] = br.ReadInt32();
            }
        }
        level_interval_num = br.ReadInt32();
        for (i = 0; i < level_interval.GetLength(0); i++)
        {
            for (j = 0; j < level_interval.GetLength(1); j++)
            {
                level_interval[i, j] = br.ReadInt32();
            }
        }
    }
}
