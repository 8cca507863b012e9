using UnityEngine;
using System;
using BelraVex;

namespace BelraVex
{
    public class UEScnNpcAIGen
    {
        // AI信息
        public UInt32 TID = 1;
        public Int32 Num = 1;
        public Int32 Refresh = 0;
        public Int32 Aggressive = 0;
        public float OffsetTrn = 0.0f;
        public Int32 FacHelper = 0;
        public Int32 FacAccept = 0;
        public Int32 DefFacHelper = 0;
        public Int32 DefFacAccept = 0;
        public Int32 PathID = 0;
        public Int32 LoopType = 0;
        public Int32 SpeedFlag = 0;
        public Int32 DeadTime = 0;
        public NpcCreateType NPCType = NpcCreateType.Monster;

        public UEScnNpcAIGen()
        {
        }
        public void CloneData(UEScnNpcAIGen data)
        {
            TID = data.TID;
            Num = data.Num;
            Refresh = data.Refresh;
            Aggressive = data.Aggressive;
            OffsetTrn = data.OffsetTrn;
            FacHelper = data.FacHelper;
            FacAccept = data.FacAccept;
            DefFacHelper = data.DefFacHelper;
            DefFacAccept = data.DefFacAccept;
            PathID = data.PathID;
            LoopType = data.LoopType;
            SpeedFlag = data.SpeedFlag;
            DeadTime = data.DeadTime;
            NPCType = data.NPCType;
        }

        #region IO
        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            TID = fs.Reader.ReadUInt32();
            Num = fs.Reader.ReadInt32();
            Refresh = fs.Reader.ReadInt32();
            Aggressive = fs.Reader.ReadInt32();
            OffsetTrn = fs.Reader.ReadSingle();
            FacHelper = fs.Reader.ReadInt32();
            FacAccept = fs.Reader.ReadInt32();
            DefFacHelper = fs.Reader.ReadInt32();
            DefFacAccept = fs.Reader.ReadInt32();
            PathID = fs.Reader.ReadInt32();
            LoopType = fs.Reader.ReadInt32();
            SpeedFlag = fs.Reader.ReadInt32();
            DeadTime = fs.Reader.ReadInt32();
            NPCType = (NpcCreateType)fs.Reader.ReadInt32();
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            fs.Writer.Write((UInt32)TID);
            fs.Writer.Write((Int32)Num);
            fs.Writer.Write((Int32)Refresh);
            fs.Writer.Write((Int32)Aggressive);
            fs.Writer.Write((float)OffsetTrn);
            fs.Writer.Write((Int32)FacHelper);
            fs.Writer.Write((Int32)FacAccept);
            fs.Writer.Write((Int32)DefFacHelper);
            fs.Writer.Write((Int32)DefFacAccept);
            fs.Writer.Write((Int32)PathID);
            fs.Writer.Write((Int32)LoopType);
            fs.Writer.Write((Int32)SpeedFlag);
            fs.Writer.Write((Int32)DeadTime);
            fs.Writer.Write((Int32)NPCType);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            file.WriteLine(TID.ToString() + ": " + TID);
            file.WriteLine(Num.ToString() + ": " + Num);
            file.WriteLine(Refresh.ToString() + ": " + Refresh);
            file.WriteLine(Aggressive.ToString() + ": " + Aggressive);
            file.WriteLine(OffsetTrn.ToString() + ": " + OffsetTrn);
            file.WriteLine(FacHelper.ToString() + ": " + FacHelper);
            file.WriteLine(FacAccept.ToString() + ": " + FacAccept);
            file.WriteLine(DefFacHelper.ToString() + ": " + DefFacHelper);
            file.WriteLine(DefFacAccept.ToString() + ": " + DefFacAccept);
            file.WriteLine(PathID.ToString() + ": " + PathID);
            file.WriteLine(LoopType.ToString() + ": " + LoopType);
            file.WriteLine(SpeedFlag.ToString() + ": " + SpeedFlag);
            file.WriteLine(DeadTime.ToString() + ": " + DeadTime);
            file.WriteLine(NPCType.ToString() + ": " + NPCType);
            return true;
        }
        #endregion
    }
    // 将地图信息分为生活资源和精灵，其实只是显示的大类不同
    // NPC区域
    public class UEScnNpcArea
    {
        public uint AreaID = 0; // 对应地图点的ID
        public NpcGenAreaType AreaType = NpcGenAreaType.Circles;
        public int NumGen = 1;
        public Vector3 Pos = Vector3.zero;
        public Vector3 Dir = Vector3.zero;
        public Vector3 Exts = Vector3.zero;
        public int GroupType = 0;   // 怪物数量，位控制，0单只，1群类型，2首领，3无碰撞,
        public NpcCreateType NPCType = NpcCreateType.Monster; // 创建的npc类型，monster，monsterfuben，boss
        public bool InitGen = true; // 是否初始生成
        public int AutoRevive = 0; // 自动生成时间
        public bool ValidOnce = true;	// 只生成一次
        public int GenID = 0;	// 生成ID
        public int CtrlKey = 0;	// 控制key，填了还不一定可用
        public int LifeTime = 0;
        public int MaxNum = 1;	// 控制key对应的最大生成数量
        public int ExportID = 0; // 导出ID
        public int AttachNum = 0;	// 联合区域存在的怪物个数
        public string AttachAreaID = "0"; // 联合区域ID（0表示未使用，1，2，3...表示区域id，id从一开始，一一对应列表，),,个数必须和联合数量你相同
        public int BufRegion = 0;	// 是否位后端加载的buf区域
        public int StandAction = 0; // 是否是站立区域
        public int Patrol = 0;
        protected Vector3 mServerDir = Vector3.zero;
        public bool IsExclusive = false;
        public UEScnNpcArea()
        {

        }

		public void CloneData(UEScnNpcArea data)
        {
            AreaType = data.AreaType;
            NumGen = data.NumGen;
            Pos = data.Pos;
            Dir = data.Dir;
            Exts = data.Exts;
            GroupType = data.GroupType;
            AutoRevive = data.AutoRevive;
            GenID = data.GenID;
            CtrlKey = data.CtrlKey;
            LifeTime = data.LifeTime;
            MaxNum = data.MaxNum;
            ExportID = data.ExportID;
            AttachNum = data.AttachNum;
            BufRegion = data.BufRegion;
            StandAction = data.StandAction;
            Patrol = data.Patrol;
            AttachAreaID = data.AttachAreaID;
            IsExclusive = data.IsExclusive;
        }
        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            if (version > 1)
            {
                AreaID = fs.Reader.ReadUInt32();
            }
            AreaType = (NpcGenAreaType)fs.Reader.ReadInt32();
            NumGen = fs.Reader.ReadInt32();
            Pos = EditSLBinary.LoadVector3(fs);
            Dir = EditSLBinary.LoadVector3(fs);
            Exts = EditSLBinary.LoadVector3(fs);

            GroupType = fs.Reader.ReadInt32();
            AutoRevive = fs.Reader.ReadInt32();
            CtrlKey = fs.Reader.ReadInt32();
            LifeTime = fs.Reader.ReadInt32();
            MaxNum = fs.Reader.ReadInt32();
            BufRegion = fs.Reader.ReadInt32();
            StandAction = fs.Reader.ReadInt32();
            Patrol = fs.Reader.ReadInt32();
            if (version > 1)
            {
                IsExclusive = Convert.ToBoolean(fs.Reader.ReadInt32());
            }
            ExportID = fs.Reader.ReadInt32();
            AttachAreaID = LoadStringIDs(fs, version);
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write((UInt32)AreaID);
            fs.Writer.Write((Int32)AreaType);
            fs.Writer.Write((Int32)NumGen);
            EditSLBinary.SaveVector3(fs, Pos);
            EditSLBinary.SaveVector3(fs, Dir);
            EditSLBinary.SaveVector3(fs, Exts);

            fs.Writer.Write((Int32)GroupType);
            fs.Writer.Write((Int32)AutoRevive);
            fs.Writer.Write((Int32)CtrlKey);
            fs.Writer.Write((Int32)LifeTime);
            fs.Writer.Write((Int32)MaxNum);
            fs.Writer.Write((Int32)BufRegion);
            fs.Writer.Write((Int32)StandAction);
            fs.Writer.Write((Int32)Patrol);
            fs.Writer.Write((Int32)System.Convert.ToInt32(IsExclusive));
            fs.Writer.Write((Int32)ExportID);
            SaveStringIDs(fs, AttachAreaID);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            file.WriteLine(AreaID.GetType().ToString() + ": " + AreaID);
            file.WriteLine(AreaType.GetType().ToString() + ": " + AreaType);
            file.WriteLine(NumGen.GetType().ToString() + ": " + NumGen);
            file.WriteLine(Pos.GetType().ToString() + ": " + Pos);
            file.WriteLine(Dir.GetType().ToString() + ": " + Dir);
            file.WriteLine(Exts.GetType().ToString() + ": " + Exts);
            file.WriteLine(GroupType.GetType().ToString() + ": " + GroupType);
            file.WriteLine(AutoRevive.GetType().ToString() + ": " + AutoRevive);
            file.WriteLine(CtrlKey.GetType().ToString() + ": " + CtrlKey);
            file.WriteLine(LifeTime.GetType().ToString() + ": " + LifeTime);
            file.WriteLine(MaxNum.GetType().ToString() + ": " + MaxNum);
            file.WriteLine(BufRegion.GetType().ToString() + ": " + BufRegion);
            file.WriteLine(StandAction.GetType().ToString() + ": " + StandAction);
            file.WriteLine(Patrol.GetType().ToString() + ": " + Patrol);
            file.WriteLine(IsExclusive.GetType().ToString() + ": " + IsExclusive);
            file.WriteLine(ExportID.GetType().ToString() + ": " + ExportID);
            file.WriteLine(AttachAreaID.GetType().ToString() + ": " + AttachAreaID);
            return true;
        }
        // helpers
        public static string LoadStringIDs(UEBinaryFile fs, UInt32 version)
        {
            string tmp = string.Empty;
            Int32 count = fs.Reader.ReadInt32();
            tmp += count;
            for (int i = 0; i < count; ++i)
            {
                Int32 subId = fs.Reader.ReadInt32();
                tmp += ",";
                tmp += subId;
            }
            return tmp;
        }
        public static bool SaveStringIDs(UEBinaryFile fs, string ids)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(ids))
            {
                fs.Writer.Write((Int32)0);
                return true;
            }

            string[] subIDs = ids.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
            if (subIDs.Length < 1)
            {
                fs.Writer.Write((Int32)0);
                return true;
            }

            Int32 num = Convert.ToInt32(subIDs[0]);
            if (num < 1)
            {
                fs.Writer.Write((Int32)num);
                return false;
            }

            if (subIDs.Length - 1 < num)
            {
                fs.Writer.Write((Int32)0);
                return false;
            }
            Int32[] values = new Int32[num];
            for (int i = 0; i < num; ++i)
            {
                if (!Int32.TryParse(subIDs[i + 1], out values[i]))
                {
                    fs.Writer.Write((Int32)0);
                    return false;
                }
            }
            try
            {
                fs.Writer.Write((Int32)num);
                for (int i = 0; i < num; ++i)
                {
                    Int32 subID = values[i];
                    fs.Writer.Write((Int32)subID);
                }
            }
            catch (Exception ex)
            {
                BelraVex.UELogMan.LogException(ex, LoggerFile.LF_DEFAULT);
                return false;
            }
            return true;
        }
    }
}
