/*
 * Reads tower data: difficult, default_free_num and item_tid, then eight cash costs, then 400
 * layers. Each layer is an inst_tid plus three boss drop tids. The layers take 400 × 16 = 6400
 * bytes of the record's 6444.
 */
using System.IO;

public class TOWER_CONFIG : DATA_CONFIG
{
    public class TOWER_TEMPLATE_LAYER_INFO
    {
        public int inst_tid;
        public int[] boss_drop_tid = new int[3];
    }

    public int difficult;
    public int default_free_num;

    public int item_tid;

    public int[] cash_cost = new int[8];

    public TOWER_TEMPLATE_LAYER_INFO[] layerInfos = new TOWER_TEMPLATE_LAYER_INFO[400];

    public override void load_data(BinaryReader br)
    {
        difficult = br.ReadInt32();
        default_free_num = br.ReadInt32();
        item_tid = br.ReadInt32();
        for (int i = 0; i < cash_cost.Length; i++)
        {
            cash_cost[i] = br.ReadInt32();
        }
        for (int i = 0; i < layerInfos.Length; i++)
        {
            // Every layer object is allocated here, and all 400 are always read.
            layerInfos[i] = new TOWER_TEMPLATE_LAYER_INFO();
            layerInfos[i].inst_tid = br.ReadInt32();
            for (int j = 0; j < layerInfos[i].boss_drop_tid.Length; j++)
            {
                layerInfos[i].boss_drop_tid[j] = br.ReadInt32();
            }
        }
    }
}
