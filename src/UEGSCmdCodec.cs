using System.Text;
using UnityEngine;
using GNET.Common;

/// <summary>
/// Reads and writes the composite values game commands carry: names as a byte count followed by
/// UTF-16 little-endian bytes (trailing NULs dropped, as the commands in CmdPlayer.cs read them)
/// blocks of item data as a byte count and the bytes, and positions as three floats.
/// </summary>
public static class UEGSCmdCodec
{
    public static string ReadString(OctetsStreamLE os)
    {
        int size = os.unmarshal_int();
        // A length past the bytes left is a broken command, not a short name.
        if (size < 0 || size > os.remain())
        {
            throw new System.IO.InvalidDataException("string length " + size);
        }
        byte[] bytes = new byte[size];
        for (int i = 0; i < size; i++)
        {
            bytes[i] = os.unmarshal_byte();
        }
        return Encoding.Unicode.GetString(bytes).TrimEnd('\0');
    }

    public static void WriteString(OctetsStreamLE os, string value)
    {
        byte[] bytes = Encoding.Unicode.GetBytes(value ?? string.Empty);
        os.marshal(bytes.Length);
        for (int i = 0; i < bytes.Length; i++)
        {
            os.marshal(bytes[i]);
        }
    }

    // Item data and other opaque blocks: a byte count, then the bytes.
    public static byte[] ReadBytes(OctetsStreamLE os)
    {
        int size = os.unmarshal_int();
        if (size < 0 || size > os.remain())
        {
            throw new System.IO.InvalidDataException("block length " + size);
        }
        byte[] bytes = new byte[size];
        for (int i = 0; i < size; i++)
        {
            bytes[i] = os.unmarshal_byte();
        }
        return bytes;
    }

    public static void WriteBytes(OctetsStreamLE os, byte[] bytes)
    {
        bytes = bytes ?? new byte[0];
        os.marshal(bytes.Length);
        for (int i = 0; i < bytes.Length; i++)
        {
            os.marshal(bytes[i]);
        }
    }

    public static Vector3 ReadVector3(OctetsStreamLE os)
    {
        float x = os.unmarshal_float();
        float y = os.unmarshal_float();
        float z = os.unmarshal_float();
        return new Vector3(x, y, z);
    }

    public static void WriteVector3(OctetsStreamLE os, Vector3 v)
    {
        os.marshal(v.x);
        os.marshal(v.y);
        os.marshal(v.z);
    }
}
