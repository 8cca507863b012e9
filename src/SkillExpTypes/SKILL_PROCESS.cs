using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// One played step of a skill: its animation name, camera and facing adjustment and movement.
    /// </summary>
    public class SKILL_PROCESS : SKILL_DATA_BASE
    {
        public string name;
        public int camera_adjust;
        public int player_dir_adjust;
        public int move_type;
        public int move_style;
        public float move_param;

        public override void ReadData(BinaryReader br)
        {
            base.ReadData(br);
            name = br.ReadString();
            camera_adjust = br.ReadInt32();
            player_dir_adjust = br.ReadInt32();
            move_type = br.ReadInt32();
            move_style = br.ReadInt32();
            move_param = br.ReadSingle();
        }

        public string GetName()
        {
            return name;
        }
    }
}
