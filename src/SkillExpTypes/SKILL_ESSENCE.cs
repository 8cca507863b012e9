using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// A skill: its kind (3 = passive), cool-down, learn record, the processes it plays in order
    /// and how it picks its target (GNETSKILL.SKILL_SELECT_TYPE).
    /// </summary>
    public class SKILL_ESSENCE : SKILL_DATA_BASE
    {
        public int type;
        public int cooldown_id;
        public uint learn_id;
        public int fight_value;
        public uint[] process_id;
        public int select_type;

        /// <summary>
        /// Number of processes the skill plays.
        /// </summary>
        public int process_num
        {
            get { return process_id != null ? process_id.Length : 0; }
        }

        public override void ReadData(BinaryReader br)
        {
            base.ReadData(br);
            type = br.ReadInt32();
            cooldown_id = br.ReadInt32();
            learn_id = br.ReadUInt32();
            fight_value = br.ReadInt32();
            process_id = new uint[br.ReadInt32()];
            for (int i = 0; i < process_id.Length; ++i)
            {
                process_id[i] = br.ReadUInt32();
            }
            select_type = br.ReadInt32();
        }

        /// <summary>
        /// Fight power of one skill level.
        /// </summary>
        public int GetFightValue()
        {
            return fight_value;
        }
    }
}
