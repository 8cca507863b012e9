using UnityEngine;
using System;

namespace BelraVex
{
    [UEDisplayName("矿物属性")]
    public class UEScnMineAIGen
    {
        public int ResType = 0;
        public int Template = 0;

        public int Refresh = 0;
        public float HeiOff = 0.0f;
        public int Number = 1;

        public UEScnMineAIGen()
        {
        }

        public void CloneData(UEScnMineAIGen data)
        {
            ResType = data.ResType;
            Template = data.Template;
            Refresh = data.Refresh;
            Number = data.Number;
            HeiOff = data.HeiOff;
        }
        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            ResType = fs.Reader.ReadInt32();
            Template = fs.Reader.ReadInt32();
            Refresh = fs.Reader.ReadInt32();
            Number = fs.Reader.ReadInt32();
            HeiOff = fs.Reader.ReadSingle();
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write((Int32)ResType);
            fs.Writer.Write((Int32)Template);
            fs.Writer.Write((Int32)Refresh);
            fs.Writer.Write((Int32)Number);
            fs.Writer.Write((float)HeiOff);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            file.WriteLine(ResType.GetType().ToString() + ": " + ResType);
            file.WriteLine(Template.GetType().ToString() + ": " + Template);
            file.WriteLine(Refresh.GetType().ToString() + ": " + Refresh);
            file.WriteLine(Number.GetType().ToString() + ": " + Number);
            file.WriteLine(HeiOff.GetType().ToString() + ": " + HeiOff);
            return true;
        }
    }
    /**
     * 矿物区域
    */
    [UEDisplayName("矿物区域属性")]
    public class UEScnMineArea
    {
        public int NumRes = 1;
        public Vector3 Pos;		// 生成位置
        public Vector3 Dir = Vector3.zero;
        public Vector3 Exts = new Vector3(3.0f, 0.0f, 3.0f);
        public bool InitGen = true;
        public int AutoRevive = 0; // 自动生成时间
        public bool ValidOnce = true;	// 只生成一次
        public int GenID = 0;	// 生成ID
        public int CtrlKey = 0;	// 控制key
        public int MaxNum = 1;	// 最大生成数量
        public int ExportID = 0; // 导出ID
        public int AttachNum = 0;	// 联合区域存在的怪物个数
        public string AttachAreaID = "0"; // 联合区域ID（0表示未使用，1，2，3...表示区域id，id从一开始，一一对应列表，),,个数必须和联合数量你相同
		
        public UEScnMineArea()
        {

        }
				
		public void CloneData(UEScnMineArea data)
        {
            NumRes = data.NumRes;
            Pos = data.Pos;
            Dir = data.Dir;
            Exts = data.Exts;
            InitGen = data.InitGen;
            AutoRevive = data.AutoRevive;
            ValidOnce = data.ValidOnce;
            GenID = data.GenID;
            CtrlKey = data.CtrlKey;
            MaxNum = data.MaxNum;
            ExportID = data.ExportID;
            AttachNum = data.AttachNum;
            AttachAreaID = data.AttachAreaID;
        }
        public bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            NumRes = fs.Reader.ReadInt32();
            Pos = EditSLBinary.LoadVector3(fs);
            Dir = EditSLBinary.LoadVector3(fs);
            Exts.x = fs.Reader.ReadSingle();
            Exts.z = fs.Reader.ReadSingle();
            InitGen = Convert.ToBoolean(fs.Reader.ReadInt32());
            AutoRevive = fs.Reader.ReadInt32();
            ValidOnce = Convert.ToBoolean(fs.Reader.ReadInt32());
            CtrlKey = fs.Reader.ReadInt32();
            MaxNum = fs.Reader.ReadInt32();
            ExportID = fs.Reader.ReadInt32();
            if (version >= 3)
            {
                AttachAreaID = UEScnNpcArea.LoadStringIDs(fs, version);
            }
            else
            {
                LoadAttachAreaID(fs, version);
            }
            return true;
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write((Int32)NumRes);
            EditSLBinary.SaveVector3(fs, Pos);
            EditSLBinary.SaveVector3(fs, Dir);
            fs.Writer.Write((float)Exts.x);
            fs.Writer.Write((float)Exts.z);
            fs.Writer.Write((Int32)System.Convert.ToInt32(InitGen));
            fs.Writer.Write((Int32)AutoRevive);
            fs.Writer.Write((Int32)System.Convert.ToInt32(ValidOnce));
            fs.Writer.Write((Int32)CtrlKey);
            fs.Writer.Write((Int32)MaxNum);
            fs.Writer.Write((Int32)ExportID);
            UEScnNpcArea.SaveStringIDs(fs, AttachAreaID);
            return true;
        }

        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            file.WriteLine(NumRes.GetType().ToString() + ": " + NumRes);
            file.WriteLine(Pos.GetType().ToString() + ": " + Pos);
            file.WriteLine(Dir.GetType().ToString() + ": " + Dir);
            file.WriteLine(Exts.x.GetType().ToString() + ": " + Exts.x);
            file.WriteLine(Exts.z.GetType().ToString() + ": " + Exts.z);
            file.WriteLine(InitGen.GetType().ToString() + ": " + InitGen);
            file.WriteLine(AutoRevive.GetType().ToString() + ": " + AutoRevive);
            file.WriteLine(ValidOnce.GetType().ToString() + ": " + ValidOnce);
            file.WriteLine(CtrlKey.GetType().ToString() + ": " + CtrlKey);
            file.WriteLine(MaxNum.GetType().ToString() + ": " + MaxNum);
            file.WriteLine(ExportID.GetType().ToString() + ": " + ExportID);
            file.WriteLine(AttachAreaID.GetType().ToString() + ": " + AttachAreaID);

            return true;
        }


        // helpers
        private bool LoadAttachAreaID(UEBinaryFile fs, UInt32 version)
        {
            for (int i = fs.Reader.ReadInt32(); i-- > 0;)
            {
                fs.Reader.ReadInt32();
            }
            return true;
        }
        private bool SaveAttachAreaID(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if(string.IsNullOrEmpty(AttachAreaID))
            {
                fs.Writer.Write((Int32)0);
                return true;
            }

            string[] subIDs = AttachAreaID.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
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
            try
            {
                fs.Writer.Write((Int32)num);
                for (int i = 1; i < subIDs.Length; ++i)
                {
                    Int32 subID = Convert.ToInt32(subIDs[i]);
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
