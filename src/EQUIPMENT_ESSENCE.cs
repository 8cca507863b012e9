/*
 * Holds one equipment template record. load_data reads every field in declaration order straight
 * from a BinaryReader, so the order here must match the file's layout byte for byte.
 * compose_conf_id names the EQUIPMENT_COMPOSE_CONFIG holding the compose materials. A stream that
 * ends early makes BinaryReader throw, leaving the fields read so far set and the rest unchanged.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class EQUIPMENT_ESSENCE : DATA_ESSENCE
{
    public int level;
    public uint equip_type;
    public uint equip_mask;
    public uint require_gender;
    public int require_level;
    public int hp;
    public int mp;
    public int min_dmg;
    public int max_dmg;
    public int defence;
    public int hit;
    public int dodge;
    public int fight_power;
    public uint file_model_male;
    public uint file_model_female;
    public uint file_model_male_l;
    public uint file_model_female_l;
    public uint gem_slot_num;
    public int addon_num;
    public uint[] id_prop_storage;
    public uint prop_ran_id;
    public uint random_all_id;
    public int random_all_num;
    public uint id_suit_conf;
    public int show_suit_flag;
    public uint id_enhance_data_conf;
    public uint upgrade_config_id;
    public bool can_upgrade;
    public int upgrade_max;
    public int max_advance_level;
    public bool can_be_merged;
    public uint compose_conf_id;
    public int money_compose;
    public uint decompose_conf_id;
    public int money_decompose;
    public uint casting_tmpl_id;
    public uint casting_res_tid;
    public uint character_combo_id;
    public int equipsoul_limit_star;
    public uint ext_ID;

    /// <summary>
    /// BinaryReader reads little-endian, so the four bytes 05 00 00 00 give level 5; every field
    /// here takes four bytes apart from id_prop_storage.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        level = br.ReadInt32();
        equip_type = br.ReadUInt32();
        equip_mask = br.ReadUInt32();
        require_gender = br.ReadUInt32();
        require_level = br.ReadInt32();
        hp = br.ReadInt32();
        mp = br.ReadInt32();
        min_dmg = br.ReadInt32();
        max_dmg = br.ReadInt32();
        defence = br.ReadInt32();
        hit = br.ReadInt32();
        dodge = br.ReadInt32();
        fight_power = br.ReadInt32();
        file_model_male = br.ReadUInt32();
        file_model_female = br.ReadUInt32();
        file_model_male_l = br.ReadUInt32();
        file_model_female_l = br.ReadUInt32();
        gem_slot_num = br.ReadUInt32();
        addon_num = br.ReadInt32();
        // The array comes as a 32-bit count followed by that many uint values. A count of 0 gives
        // an empty array, and a negative count makes the array allocation throw.
        id_prop_storage = new uint[br.ReadInt32()];
        for (int i = 0; i < id_prop_storage.Length; i++)
        {
            id_prop_storage[i] = br.ReadUInt32();
        }
        prop_ran_id = br.ReadUInt32();
        random_all_id = br.ReadUInt32();
        random_all_num = br.ReadInt32();
        id_suit_conf = br.ReadUInt32();
        show_suit_flag = br.ReadInt32();
        id_enhance_data_conf = br.ReadUInt32();
        upgrade_config_id = br.ReadUInt32();
        // Flags are stored as four-byte ints, and any non-zero value reads as true.
        can_upgrade = br.ReadInt32() != 0;
        upgrade_max = br.ReadInt32();
        max_advance_level = br.ReadInt32();
        can_be_merged = br.ReadInt32() != 0;
        compose_conf_id = br.ReadUInt32();
        money_compose = br.ReadInt32();
        decompose_conf_id = br.ReadUInt32();
        money_decompose = br.ReadInt32();
        casting_tmpl_id = br.ReadUInt32();
        casting_res_tid = br.ReadUInt32();
        character_combo_id = br.ReadUInt32();
        equipsoul_limit_star = br.ReadInt32();
        // The last field read; the reader is left just past this record, at whatever follows it in
        // the stream.
        ext_ID = br.ReadUInt32();
    }
}
