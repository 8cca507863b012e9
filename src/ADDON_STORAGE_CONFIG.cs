using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ADDON_STORAGE_CONFIG : DATA_CONFIG
{
    public class PACKAGE
    {
        public int id_package;

        public void load_data(BinaryReader br)
        {
            id_package = br.ReadInt32();
        }
    }

    public PACKAGE[] packages;

    public override void load_data(BinaryReader br)
    {
        packages = new PACKAGE[br.ReadInt32()];
        for (int i = 0; i < packages.Length; i++)
        {
            packages[i] = new PACKAGE();
            packages[i].load_data(br);
        }
    }
}
