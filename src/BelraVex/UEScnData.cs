/*
 * Defines per-kind version constants for scene data and an abstract base for scene data records.
 * Each record's type is fixed by its constructor; it also has an ID, a name and a DatSet bit mask.
 * The base Load and Save handle the ID, then the name via EditSLBinary, then DatSet, in that
 * order. Each is a virtual member that derived types can override.
 */
using UnityEngine;
using BelraVex;
namespace BelraVex
{
    public class UEScnDataVersion
    {
        public const uint BEZIER_DATA_VERSION = 4;
        public const uint REGION_DATA_VERSION = 8;
        public const uint MULTI_DATA_VERSION = 3;
        public const uint DYNAMIC_DATA_VERSION = 2;
        public const uint HEIGHTMAP_DATA_VERSION = 1;
        public const uint COLLIDE_DATA_VERSION = 1;
        public const uint ROUTING_DATA_VERSION = 1;
    }
    /// <summary>
    /// 场景数据
    /// </summary>
    public abstract class UEScnData
    {
        public UEScnData(ScnDataType dt)
        {
            this.DatType = dt;
        }
        public ScnDataType DatType { get; private set; }
        public uint ID { get; set; }
        public string Name { get; set; }
        
        public uint DatSet { get; set; }
        /// <summary>
        /// Tests bit number set in DatSet: with set 3 the mask is 8, and DatSet 10 (binary 1010)
        /// gives 10 &amp; 8 = 8, so the result is true. Int shifts use only the low five bits of
        /// the count, so set 33 tests the same bit as set 1.
        /// </summary>
        public bool IsDataSet(uint set)
        {
            return (DatSet & (1 << (int)set)) > 0;
        }
        /// <summary>
        /// 释放场景释放存储的PREFAB
        /// </summary>
        public virtual void UnLoad()
        {

        }
        /// <summary>
        /// 拷贝数据
        /// </summary>
        /// <param name="data"></param>
        public virtual void CloneData(UEScnData data)
        {
            // Copies only Name and DatSet. ID and DatType keep this object's own values.
            this.Name = data.Name;
            this.DatSet = data.DatSet;
        }
        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            // Reads ID, name and DatSet in the same order that Save writes them.
            this.ID = fs.Reader.ReadUInt32();

            this.Name = EditSLBinary.LoadString(fs);

            this.DatSet = fs.Reader.ReadUInt32();
            return true;
        }
        public virtual bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(ID);
            EditSLBinary.SaveString(fs, Name);
            fs.Writer.Write(DatSet);
            return true;
        }
        public virtual bool WriteLog(UETextFile file)
        {
            if (file == null)
            {
                return false;
            }
            // Each line shows the value on both sides of the colon, so ID 7 logs as "7: 7".
            file.WriteLine(ID + ": " + ID);
            if (!string.IsNullOrEmpty(Name))
            {
                file.WriteLine(Name + ": " + Name);
            }
            else
            {
                file.WriteLine("Name: " + Name);
            }
            file.WriteLine(DatSet + ": " + DatSet);
            return true;
        }
    }
}
