using System.IO;

namespace ProtoTable
{
    /// <summary>
    /// Monster template of the config space: the name, and whether its head shows the name.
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
