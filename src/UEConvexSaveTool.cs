/*
 * Saves and loads collision data for a UECollide in a small binary format: a uint format version,
 * the collide's DataFlag as an int, then whatever collide.Save writes. A UEBinaryFile with Unicode
 * (UTF-16) encoding carries the data. Both loaders read the header in the order SaveCollide writes
 * it, then hand the stream and the version read to collide.Load.
 */
using System;
using System.Text;
using BelraVex;
using System.IO;
using UnityEngine;

public class UEConvexSaveTool
{
    public UEConvexSaveTool()
    {
 
    }

    public static bool SaveCollide(UECollide collide, string pathname)
    {
        FileInfo fileInfo = new FileInfo(pathname);
        if (fileInfo.Exists)
        {
            // Resetting attributes to Normal clears a read-only flag so an existing file can be
            // overwritten.
            fileInfo.Attributes = FileAttributes.Normal;
        }

        UEBinaryFile fl = new UEBinaryFile(Encoding.Unicode);
        if (!fl.OpenWrite(pathname, OPEN_MODE.OPEN_WRITE_CREATE))
        {
            fl.Close();
            return false;
        }
        fl.Writer.Write(2u);//collider data version
        // The header order here must match the reads in both LoadCollide overloads.
        fl.Writer.Write((int)collide.DataFlag);
        bool result = collide.Save(fl);
        fl.Close();

        return result;
    }

    /// <summary>
    /// 加载动态碰撞体信息
    /// </summary>
    /// <param name="path"></param>
    /// <param name="collide"></param>
    /// <returns></returns>
    public static bool LoadCollide(string path, UECollide collide)
    {
        if (string.IsNullOrEmpty(path))
            return false;

        bool result = true;

        try
        {
            UEBinaryFile fl = new UEBinaryFile(Encoding.Unicode);
            if (!fl.OpenWrite(path, OPEN_MODE.OPEN_READ))
            {
                fl.Close();
                result = false;
                return result;
            }

            uint version = fl.Reader.ReadUInt32();
            // DataFlag is assigned before collide.Load runs, so it stays set even when Load then
            // fails.
            collide.DataFlag = (COLLIDE_DATA_FLAG)fl.Reader.ReadInt32();

            result &= collide.Load(fl, version);
            fl.Close();
        }
        catch(System.Exception ex)
        {
            // Any read error, such as a file shorter than the 8-byte header, is logged and
            // reported as false.
            Debug.LogException(ex);
            result = false;  
        }

        return result;
    }

    /// <summary>
    /// 加载动态碰撞体信息
    /// </summary>
    /// <param name="data"></param>
    /// <param name="collide"></param>
    /// <returns></returns>
    public static bool LoadCollide(byte[] data, UECollide collide)
    {
        if (data == null)
            return false;

        bool result = true;

        try
        {
            UEBinaryFile fl = new UEBinaryFile(Encoding.Unicode);
            // Works like the path overload but reads from the byte array; an empty array ends in
            // false, either here or at the header read.
            if (!fl.OpenMem(data, OPEN_MODE.OPEN_READ))
            {
                fl.Close();
                result = false;
                return result;
            }

            uint version = fl.Reader.ReadUInt32();
            collide.DataFlag = (COLLIDE_DATA_FLAG)fl.Reader.ReadInt32();

            result &= collide.Load(fl, version);
            fl.Close();
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex);
            result = false;
        }

        return result;
    }
}
