/*
 * Reads one config record whose body is two counted lists: level entries of four Int32 values,
 * then passive skill entries of five. Both are consumed back to back from the reader that
 * DATA_BASE.load passes in.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class CHARACTER_CLASS_CONFIG : DATA_CONFIG
{
    public class PROF_LVL_PROP
    {
        public int level_required;
        public int lvlup_hp;
        public int lvlup_defence;
        public int lvlup_max_att;

        public void load_data(BinaryReader br)
        {
            level_required = br.ReadInt32();
            lvlup_hp = br.ReadInt32();
            lvlup_defence = br.ReadInt32();
            lvlup_max_att = br.ReadInt32();
        }
    }

    public PROF_LVL_PROP[] lvl_prop_data;

    public class PASSIVE_SKILL
    {
        public int skill_id;
        public int premise_skill_id;
        public int premise_skill_level;
        public int related_skill_id;
        public int related_skill_enhance_lvl;

        /// <summary>
        /// Takes 20 bytes; the outer loop relies on this fixed size to land on the next entry.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            skill_id = br.ReadInt32();
            premise_skill_id = br.ReadInt32();
            premise_skill_level = br.ReadInt32();
            related_skill_id = br.ReadInt32();
            related_skill_enhance_lvl = br.ReadInt32();
        }
    }

    public PASSIVE_SKILL[] passive_skill;

    public override void load_data(BinaryReader br)
    {
        lvl_prop_data = new PROF_LVL_PROP[br.ReadInt32()];
        for (int i = 0; i < lvl_prop_data.Length; i++)
        {
            lvl_prop_data[i] = new PROF_LVL_PROP();
            lvl_prop_data[i].load_data(br);
        }
        // The second count sits right after the last level entry. With 2 level entries and 1
        // passive skill the body is 4 + 32 + 4 + 20 = 60 bytes, and reading the lists in the other
        // order would misread both.
        passive_skill = new PASSIVE_SKILL[br.ReadInt32()];
        for (int i = 0; i < passive_skill.Length; i++)
        {
            passive_skill[i] = new PASSIVE_SKILL();
            passive_skill[i].load_data(br);
        }
    }
}
