/*
 * Reads a servant template: eleven fixed fields, then a length-prefixed skill list, then one more
 * skill with no count before it. SERVANT_SKILL.load_data fills both, so each list entry and the
 * assist skill take the same eight bytes.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SERVANT_CONFIG : DATA_CONFIG
{
    public uint icon_path;
    public uint model_path;
    public float model_scale;
    public int init_star;
    public int init_hp;
    public int init_attack;
    public int init_defense;
    public float hp_grow;
    public float attack_grow;
    public float defense_grow;
    public uint stone_id;

    public class SERVANT_SKILL
    {
        public uint skill_id;
        public int init_point;

        public void load_data(BinaryReader br)
        {
            skill_id = br.ReadUInt32();
            init_point = br.ReadInt32();
        }
    }

    public SERVANT_SKILL[] skills;
    public SERVANT_SKILL assist_skill;

    public override void load_data(BinaryReader br)
    {
        icon_path = br.ReadUInt32();
        model_path = br.ReadUInt32();
        model_scale = br.ReadSingle();
        init_star = br.ReadInt32();
        init_hp = br.ReadInt32();
        init_attack = br.ReadInt32();
        init_defense = br.ReadInt32();
        hp_grow = br.ReadSingle();
        attack_grow = br.ReadSingle();
        defense_grow = br.ReadSingle();
        stone_id = br.ReadUInt32();
        skills = new SERVANT_SKILL[br.ReadInt32()];
        for (int i = 0; i < skills.Length; i++)
        {
            skills[i] = new SERVANT_SKILL();
            skills[i].load_data(br);
        }
        // assist_skill is always created and read, even when the skill list is empty, so its eight
        // bytes must follow the list in the stream.
        assist_skill = new SERVANT_SKILL();
        assist_skill.load_data(br);
    }
}
