using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// One skill data record; every record starts with its id. Strings are length-prefixed UTF-8,
    /// arrays carry their length first.
    /// </summary>
    public class SKILL_DATA_BASE
    {
        public uint id;

        public virtual void ReadData(BinaryReader br)
        {
            id = br.ReadUInt32();
        }

        protected static int[] ReadIntArray(BinaryReader br)
        {
            int[] values = new int[br.ReadInt32()];
            for (int i = 0; i < values.Length; ++i)
            {
                values[i] = br.ReadInt32();
            }
            return values;
        }
    }
}
