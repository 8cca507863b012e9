using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first. The materials a compose of equipment takes (EQUIPMENT_ESSENCE.
/// compose_conf_id): each an item and its count, and a substitute item and count that may stand
/// in for it.
/// </summary>
public class EQUIPMENT_COMPOSE_CONFIG : DATA_CONFIG
{
    public class Material
    {
        public uint id;
        public int num;
        public uint sub_id;
        public int sub_num;

        public void load_data(BinaryReader br)
        {
            id = br.ReadUInt32();
            num = br.ReadInt32();
            sub_id = br.ReadUInt32();
            sub_num = br.ReadInt32();
        }
    }

    public Material[] materials;

    public override void load_data(BinaryReader br)
    {
        materials = new Material[br.ReadInt32()];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material();
            materials[i].load_data(br);
        }
    }
}
