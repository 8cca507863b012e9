using System.IO;

namespace ProtoTable
{
    /// <summary>
    /// Monster template of the config space: its name (in the record header) and whether its name
    /// is shown over it (0 = hidden).
    /// </summary>
    public class MONSTER_CONFIG : DATA_CONFIG
    {
        public int show_name;

        public override void load_data(BinaryReader br)
        {
            show_name = br.ReadInt32();
        }
    }
}
