/*
 * Parses a maze configuration from a binary stream through three nested load_data methods. The
 * outer one reads the layer count and then eight LayerInfo blocks, each of which reads its own two
 * sets of eight TransInfo entries. It then reads a level range and eight AwardInfo entries. Each
 * element object is created just before its own load_data runs.
 */
using System.IO;


public class CHAOSMAZE_CONFIG : DATA_CONFIG
{
    public int Layer_num;
    public class TransInfo
    {
        public int tid;
        public float prob;
        public void load_data(BinaryReader br)
        {
            tid = br.ReadInt32();
            prob = br.ReadSingle();
        }
    }
    public class AwardInfo
    {
        public int tid;
        public int num;
        public void load_data(BinaryReader br)
        {
            tid = br.ReadInt32();
            num = br.ReadInt32();
        }
    }
    public class LayerInfo
    {
        public int tid;
        public int type;
        /// <summary>
        /// Like dead_path_num, this count is only stored; the loops in load_data always read all
        /// eight entries.
        /// </summary>
        public int trans_path_num;
        public TransInfo[] trans_Layers = new TransInfo[8];
        public int dead_path_num;
        public TransInfo[] death_Layers = new TransInfo[8];
            
        /// <summary>
        /// Consumes 144 bytes: three ints, eight 8-byte TransInfo entries (an int tid plus a 4-byte
        /// float prob), one int, and eight more entries.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            tid = br.ReadInt32();
            type = br.ReadInt32();
            trans_path_num = br.ReadInt32();
            for(int i=0; i<trans_Layers.Length; ++i)
            {
                trans_Layers[i] = new TransInfo();
                trans_Layers[i].load_data(br);
            }
            dead_path_num = br.ReadInt32();
            for (int i = 0; i < death_Layers.Length; ++i)
            {
                death_Layers[i] = new TransInfo();
                death_Layers[i].load_data(br);
            }
        }
    }

    public LayerInfo[] Layers = new LayerInfo[8];

    public int level_min;
    public int level_max;
    public AwardInfo[] Awards = new AwardInfo[8];

    
   /// <summary>
   /// The whole record is 1228 bytes: 4 for Layer_num (which does not limit the loop), 8 × 144 for
   /// layers, 8 for the level range and 8 × 8 for awards.
   /// </summary>
   public override void load_data(BinaryReader br)
    {
        Layer_num = br.ReadInt32();
        for (int i = 0; i < Layers.Length; ++i)
        {
            Layers[i] = new LayerInfo();
            Layers[i].load_data(br);
        }                
        level_min = br.ReadInt32();
        level_max = br.ReadInt32();
        for (int i = 0; i < Awards.Length; ++i)
        {
            Awards[i] = new AwardInfo();
            Awards[i].load_data(br);
        }
    }
 
}
