/*
 * Reads three unsigned ids and then 30 upgrade entries of six 4-byte fields, mixing floats and
 * Int32 counts, 732 bytes in total.
 */
using System.IO;
public class SERVANT_EQUIP_UPGRADE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// The field order ratio, item num, protect num, then three floats must match the reads in
    /// load_data one for one.
    /// </summary>
    public class UpgradeInfo
    {
        public float ratio;
        public int upgrade_item_num;
        public int protect_item_num;
        public float addon_add;
        public float addon_prop_add;
        public float amend_failure_ratio;
    }

    public uint upgrade_item_id;
    public uint protect_item_id;
    public uint bless_config_id;
    public UpgradeInfo[] upgrade_infos = new UpgradeInfo[30];

    public override void load_data(BinaryReader br)
    {
        upgrade_item_id = br.ReadUInt32();
        protect_item_id = br.ReadUInt32();
        bless_config_id = br.ReadUInt32();
        for (int i = 0; i < upgrade_infos.Length; i++)
        {
            // Entries are classes and the array starts null, so each slot is created before its
            // six fields are filled.
            upgrade_infos[i] = new UpgradeInfo();
            upgrade_infos[i].ratio = br.ReadSingle();
            upgrade_infos[i].upgrade_item_num = br.ReadInt32();
            upgrade_infos[i].protect_item_num = br.ReadInt32();
            upgrade_infos[i].addon_add = br.ReadSingle();
            upgrade_infos[i].addon_prop_add = br.ReadSingle();
            upgrade_infos[i].amend_failure_ratio = br.ReadSingle();
        }
    }
}
