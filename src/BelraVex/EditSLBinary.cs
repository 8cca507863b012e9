/*
 * Pairs save and load helpers so each Load call reads back exactly what the matching Save wrote,
 * which means callers must load in the same order they saved. Strings use BinaryWriter's length
 * prefix, and a null string is written as empty, so it loads back as an empty string, not null.
 */
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Save/load helpers of the editor data files (UEBinaryFile): strings length-prefixed, bools
    /// as one byte, vectors as three floats.
    /// </summary>
    public static class EditSLBinary
    {
        public static void SaveString(UEBinaryFile fs, string value)
        {
            fs.Writer.Write(value ?? string.Empty);
        }

        public static string LoadString(UEBinaryFile fs)
        {
            return fs.Reader.ReadString();
        }

        public static void SaveBool(UEBinaryFile fs, bool value)
        {
            fs.Writer.Write(value);
        }

        public static bool LoadBool(UEBinaryFile fs)
        {
            return fs.Reader.ReadBoolean();
        }

        public static void SaveVector3(UEBinaryFile fs, Vector3 value)
        {
            fs.Writer.Write(value.x);
            fs.Writer.Write(value.y);
            fs.Writer.Write(value.z);
        }

        public static Vector3 LoadVector3(UEBinaryFile fs)
        {
            // Components are read x, y, z, matching the order SaveVector3 writes them.
            float x = fs.Reader.ReadSingle();
            float y = fs.Reader.ReadSingle();
            float z = fs.Reader.ReadSingle();
            return new Vector3(x, y, z);
        }
    }
}
