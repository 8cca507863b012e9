/*
 * These are controller timing records. Each UEScnCtrlTime holds six calendar fields, and each
 * UEScnCtrl adds state, wait/stop values, two flags and two such time records. Both support
 * copying, binary Load/Save, a text dump and a reset. UEScnCtrl's Load and Save must stay in step:
 * key, ID, a 128-byte zero block, three ints, two inverted flags, two 24-byte time blocks, then
 * range and repeat. Name is not stored in the binary form, and the version argument does not
 * change what is read.
 */
using System;
using UnityEngine;
namespace BelraVex
{
    /// <summary>
    /// 控制器时间
    /// </summary>
    public class UEScnCtrlTime
    {
        /// <summary>
        /// -1 is the cleared value that Clear restores for these five fields.
        /// </summary>
        public int Year = -1;       //年 自然年
        public int Month = -1;      //月 自然月
        public int Week = -1;       //周 自然周
        public int Day = -1;        //日 自然日
        public int Hours = -1;      //时
        /// <summary>
        /// Unlike the other fields, this one defaults to 0, and Clear also sets it to 0.
        /// </summary>
        public int Minutes;         //分
        public UEScnCtrlTime()
        {

        }
        /// <summary>
        /// Copies all six fields from the given record, which must not be null.
        /// </summary>
        public void CloneData(UEScnCtrlTime data)
        {
            Year = data.Year;
            Month = data.Month;
            Week = data.Week;
            Day = data.Day;
            Hours = data.Hours;
            Minutes = data.Minutes;
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool Load(UEBinaryFile fs, uint version)
        {
            // Returns false without reading anything if there is no stream, so the fields keep
            // their old values.
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            // Reads six Int32 values, 24 bytes in all, in the same order Save writes them.
            this.Year = fs.Reader.ReadInt32();
            this.Month = fs.Reader.ReadInt32();
            this.Week = fs.Reader.ReadInt32();
            this.Day = fs.Reader.ReadInt32();
            this.Hours = fs.Reader.ReadInt32();
            this.Minutes = fs.Reader.ReadInt32();
            return true;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(this.Year);
            fs.Writer.Write(this.Month);
            fs.Writer.Write(this.Week);
            fs.Writer.Write(this.Day);
            fs.Writer.Write(this.Hours);
            fs.Writer.Write(this.Minutes);
            return true;
        }
        /// <summary>
        /// 写log
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            // Each line is the type name followed by the value, for example "System.Int32: -1".
            file.WriteLine(Year.GetType().ToString() + ": " + Year);
            file.WriteLine(Month.GetType().ToString() + ": " + Month);
            file.WriteLine(Week.GetType().ToString() + ": " + Week);
            file.WriteLine(Day.GetType().ToString() + ": " + Day);
            file.WriteLine(Hours.GetType().ToString() + ": " + Hours);
            file.WriteLine(Minutes.GetType().ToString() + ": " + Minutes);
            return true;
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            this.Year = -1;
            this.Month = -1;
            this.Week = -1;
            this.Day = -1;
            this.Hours = -1;
            this.Minutes = 0;
        }
    }

    /// <summary>
    /// 控制器数据
    /// </summary>
    [UEDisplayName("控制器属性")]
    public class UEScnCtrl
    {
        /// <summary>
        /// Load, Save and WriteLog use Key, but CloneData does not copy it, so a clone keeps its
        /// own Key.
        /// </summary>
        public int Key;
        public int ControllerID;
        public string Name;

        // 状态
        public int Actived = 1;                
        public int WaitTime;          //等待时间
        public int StopTime;          //停止时间/总的触发周期
        public bool ActiveTimeInvalid;
        public bool StopTimeInvalid;
        /// <summary>
        /// Both time records are created inline and never replaced. CloneData, Load and Clear write
        /// into them in place.
        /// </summary>
        public UEScnCtrlTime ActiveTime = new UEScnCtrlTime();
        public UEScnCtrlTime CStopTime = new UEScnCtrlTime();
        public int ActiveTimeRange;   //活动时长       
        public int RepeatActived;     //循环触发
        public UEScnCtrl()
        {
            ActiveTime.Clear();
            CStopTime.Clear();
        }
        public void CloneData(UEScnCtrl data)
        {
            ControllerID = data.ControllerID;
            Name = data.Name;
            Actived = data.Actived;
            WaitTime = data.WaitTime;
            StopTime = data.StopTime;
            ActiveTimeInvalid = data.ActiveTimeInvalid;
            StopTimeInvalid = data.StopTimeInvalid;
            ActiveTime.CloneData(data.ActiveTime);
            CStopTime.CloneData(data.CStopTime);
            ActiveTimeRange = data.ActiveTimeRange;
            RepeatActived = data.RepeatActived;
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="fs"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            this.Key = fs.Reader.ReadInt32();
            this.ControllerID = fs.Reader.ReadInt32();
            // Skips the 128-byte block that Save fills with zeros. Name is not restored from it,
            // so Load leaves Name unchanged.
            fs.Reader.ReadBytes(128);
            this.Actived = fs.Reader.ReadInt32();
            this.WaitTime = fs.Reader.ReadInt32();
            this.StopTime = fs.Reader.ReadInt32();
            // Save writes each as a 4-byte int with the value negated; Load reads them back
            // the same way.
            this.ActiveTimeInvalid = fs.Reader.ReadInt32() == 0;
            this.StopTimeInvalid = fs.Reader.ReadInt32() == 0;
            // The time records read from the same stream, so their 48 bytes must come exactly here
            // in the sequence.
            this.ActiveTime.Load(fs, version);
            this.CStopTime.Load(fs, version);
            this.ActiveTimeRange = fs.Reader.ReadInt32();
            this.RepeatActived = fs.Reader.ReadInt32();
            return true;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="fs"></param>
        /// <returns></returns>
        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(this.Key);
            fs.Writer.Write(this.ControllerID);
            // Writes 128 zero bytes in place of the name to keep the layout Load expects.
            fs.Writer.Write(new byte[128]);
            fs.Writer.Write(this.Actived);
            fs.Writer.Write(this.WaitTime);
            fs.Writer.Write(this.StopTime);
            // Writes 0 when the flag is true and 1 when it is false. Load turns 0 back into true,
            // so true→0→true round-trips.
            fs.Writer.Write(Convert.ToInt32(!this.ActiveTimeInvalid));
            fs.Writer.Write(Convert.ToInt32(!this.StopTimeInvalid));
            this.ActiveTime.Save(fs);
            this.CStopTime.Save(fs);
            fs.Writer.Write(this.ActiveTimeRange);
            fs.Writer.Write(this.RepeatActived);
            return true;
        }
        /// <summary>
        /// 写log
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            // FullName and ToString give the same text for Int32, "System.Int32".
            file.WriteLine(Key.GetType().FullName + ": " + Key);
            file.WriteLine(ControllerID.GetType().ToString() + ": " + ControllerID);
            // A null Name cannot call GetType, so an empty or null Name is logged with a fixed
            // label.
            if (!string.IsNullOrEmpty(Name))
            {
                file.WriteLine(Name.GetType().ToString() + ": " + Name);
            }
            else
            {
                file.WriteLine("Name: " + Name);
            }
            file.WriteLine(Actived.GetType().ToString() + ": " + Actived);
            file.WriteLine(WaitTime.GetType().ToString() + ": " + WaitTime);
            file.WriteLine(StopTime.GetType().ToString() + ": " + StopTime);
            file.WriteLine(ActiveTimeInvalid.GetType().ToString() + ": " + ActiveTimeInvalid);
            file.WriteLine(StopTimeInvalid.GetType().ToString() + ": " + StopTimeInvalid);
            this.ActiveTime.WriteLog(file);
            this.CStopTime.WriteLog(file);
            file.WriteLine(ActiveTimeRange.GetType().ToString() + ": " + ActiveTimeRange);
            file.WriteLine(RepeatActived.GetType().ToString() + ": " + RepeatActived);
            return true;
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            this.Key = 0;
            this.ControllerID = 0;
            this.Name = System.String.Empty;
            this.Actived = 1;
            this.WaitTime = 0;
            this.StopTime = 0;
            this.ActiveTimeInvalid = false;
            this.StopTimeInvalid = false;
            this.ActiveTimeRange = 0;
            this.RepeatActived = 0;
            this.ActiveTime.Clear();
            this.CStopTime.Clear();
        }
    }

}
