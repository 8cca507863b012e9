using System.IO;

namespace SkillExpTypes
{
    /// <summary>
    /// One played step of a skill: its animation name and time (milliseconds, 0 for the animation's
    /// own length), camera and facing adjustment, movement, and the actions the target's servant
    /// and follower play with it.
    /// </summary>
    public class SKILL_PROCESS : SKILL_DATA_BASE
    {
        public string name;
        public int camera_adjust;
        public int player_dir_adjust;
        public int move_type;
        public int move_style;
        public float move_param;
        public int act_time;
        public string servant_act;
        public string following_act;

        public override void ReadData(BinaryReader br)
        {
            base.ReadData(br);
            name = br.ReadString();
            camera_adjust = br.ReadInt32();
            player_dir_adjust = br.ReadInt32();
            move_type = br.ReadInt32();
            move_style = br.ReadInt32();
            move_param = br.ReadSingle();
            act_time = br.ReadInt32();
            servant_act = br.ReadString();
            following_act = br.ReadString();
        }

        public string GetName()
        {
            return name;
        }
    }
}
