using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// Learning a skill: the unlock level and the cost of each level up, by target level.
    /// </summary>
    public class SKILL_LEARN : SKILL_DATA_BASE
    {
        public int init_unlock_level;
        public int[] upgradetool_num;
        public int[] upgradeMoney;
        public int[] upgradeContribute;

        public override void ReadData(BinaryReader br)
        {
            base.ReadData(br);
            init_unlock_level = br.ReadInt32();
            upgradetool_num = ReadIntArray(br);
            upgradeMoney = ReadIntArray(br);
            upgradeContribute = ReadIntArray(br);
        }
    }
}
