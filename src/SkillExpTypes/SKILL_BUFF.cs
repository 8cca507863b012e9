using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// A buff: name, icon (path id) and the skill text ids of its descriptions.
    /// </summary>
    public class SKILL_BUFF : SKILL_DATA_BASE
    {
        public string name;
        public uint icon;
        public int buffdes;
        public uint takeEffectDes;

        public override void ReadData(BinaryReader br)
        {
            base.ReadData(br);
            name = br.ReadString();
            icon = br.ReadUInt32();
            buffdes = br.ReadInt32();
            takeEffectDes = br.ReadUInt32();
        }
    }
}
