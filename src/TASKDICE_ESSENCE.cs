/*
 * Reads a task dice item record and resolves some ids into text and paths while loading. Ids for
 * the hint model, progress description and two help texts are read, then passed at once to dataman
 * lookups, so those lookups must be usable before load_data runs. Two action names are read
 * through CommonUtility.ReadUnicodeString with a size argument of 8 * 2. The record ends with 32
 * pairs of task id and probability.
 */
using UnityEngine;
using System.IO;

public class TASKDICE_ESSENCE : DATA_ESSENCE
{
    public struct taskDiceInfo
    {
        public uint id;
        public float probability;
    }

    public taskDiceInfo[] task_lists = new taskDiceInfo[32];

    public bool direct_route;
    public int id_instance;
    public int center_x;
    public int center_y;
    public int center_z;
    public int half_len_x;
    public int half_len_y;
    public int half_len_z;
    public int file_hint_model_id;
    public string file_hint_mode_path;
    public int common_cool_type;
    public int common_cool_time;
    public bool consume_after_use;
    public int vocation_action_type;
    public string action;
    public string riding_action;
    public uint progress_desc_id;
    public string progress_desc;
    public int time_intonate;
    public bool is_notify_when_available;
    public bool is_exclusive_for_league;
    public uint help_info_id;
    public string help_info;
    public uint help_info2_id;
    public string help_info2;
    public bool voice_help;
    public uint voice_file;

    public override void load_data(BinaryReader br)
    {
        // These flags test for any nonzero value. direct_route and the two notify flags are read
        // unsigned and the rest signed, which gives the same result for zero.
        direct_route = (br.ReadUInt32() != (uint)0) ? true : false;
        id_instance = br.ReadInt32();
        center_x = br.ReadInt32();
        center_y = br.ReadInt32();
        center_z = br.ReadInt32();
        half_len_x = br.ReadInt32();
        half_len_y = br.ReadInt32();
        half_len_z = br.ReadInt32();
        file_hint_model_id = br.ReadInt32();
		
		// The signed id is cast to uint for the lookup, so a negative id such as -1 becomes
		// 4294967295.
		file_hint_mode_path = dataman.GetPathByID((uint)file_hint_model_id);

        common_cool_type = br.ReadInt32();
        common_cool_time = br.ReadInt32();
        consume_after_use = (br.ReadInt32() != 0) ? true : false;
        vocation_action_type = br.ReadInt32();
        action = CommonUtility.ReadUnicodeString(br, 8 * 2);
        riding_action = CommonUtility.ReadUnicodeString(br, 8 * 2);
        progress_desc_id = br.ReadUInt32();
		
		progress_desc = dataman.GetTextByID(progress_desc_id);
		
        time_intonate = br.ReadInt32();
        is_notify_when_available = (br.ReadUInt32() != 0) ? true : false;
        is_exclusive_for_league = (br.ReadUInt32() != 0) ? true : false;
        help_info_id = br.ReadUInt32();
		
		help_info = dataman.GetTextByID(help_info_id);
		
        help_info2_id = br.ReadUInt32();
		
		help_info2 = dataman.GetTextByID(help_info2_id);
		
        voice_help = (br.ReadInt32() != 0) ? true : false;
        voice_file = br.ReadUInt32();

        // The loop bound is the literal 32, matching the task_lists allocation; the two must
        // change together.
        for (int i = 0; i < 32; i++)
        {
            // Struct slots already exist, so new here only resets the entry to zero values before
            // the reads.
            task_lists[i] = new taskDiceInfo();
            task_lists[i].id = br.ReadUInt32();
            task_lists[i].probability = br.ReadSingle();
        }
    }
}
