/*
 * Reads a profession id, seven fixed-size int lists and two branch skill lists of sixty ids each.
 * Each list is filled in declaration order, so the field order here is also the byte order of the
 * record.
 */
using System.IO;

public class PROF_SWITCH_CONFIG:DATA_CONFIG
{
    /// <summary>
    /// Each instance owns its own 60-slot array, and load_data creates two fresh instances per
    /// call.
    /// </summary>
    public class branchskill
    {
        public int[] skill_ids = new int[60];
    }
    public uint prof;
    public int[] equip_skin_id = new int[40];
    public int[] compensate_equip_id = new int[7];
    public int[] special_equip_id = new int[10];
    public int[] prof_equip_id = new int[200];
    public int[] special_skill_id = new int[5];
    public int[] special_skill_buff = new int[5];
    public int[] prof_skill_id = new int[80];
    public branchskill[] profbranchskills = new branchskill[2];

    public PROF_SWITCH_CONFIG()
	{
        
	}
    /// <summary>
    /// Consumes 1872 bytes: 4 for prof, 347 ints across the seven lists (40 + 7 + 10 + 200 + 5 + 5
    /// + 80) for 1388 bytes, then 2 × 60 × 4 = 480 bytes.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        prof = br.ReadUInt32();
        for (int i = 0; i < equip_skin_id.Length; i++)
        {
            equip_skin_id[i] = br.ReadInt32();
        }
        for (int i = 0; i < compensate_equip_id.Length; i++)
        {
            compensate_equip_id[i] = br.ReadInt32();
        }
        for (int i = 0; i < special_equip_id.Length; i++)
        {
            special_equip_id[i] = br.ReadInt32();
        }
        for (int i = 0; i < prof_equip_id.Length; i++)
        {
            prof_equip_id[i] = br.ReadInt32();
        }
        for (int i = 0; i < special_skill_id.Length; i++)
        {
            special_skill_id[i] = br.ReadInt32();
        }
        for (int i = 0; i < special_skill_buff.Length; i++)
        {
            special_skill_buff[i] = br.ReadInt32();
        }
        for (int i = 0; i < prof_skill_id.Length; i++)
        {
            prof_skill_id[i] = br.ReadInt32();
        }
        // The branch skills come last, with all sixty ids of the first branch read before any of
        // the second.
        for (int i = 0; i < profbranchskills.Length; i++)
        {
            profbranchskills[i] = new branchskill();
            for (int j = 0; j < profbranchskills[i].skill_ids.Length; j++)
                profbranchskills[i].skill_ids[j] = br.ReadInt32();
        }
    }
}
