/*
 * Puts a reader or writer that matches the open mode around the stream opened by the UEFile base.
 * UEBinaryFile uses BinaryReader or BinaryWriter for raw values, and UETextFile uses StreamReader
 * or StreamWriter for lines of text. Open or OpenMem must succeed before Reader or Writer is used,
 * and Close releases these before base.Close.
 */
using System;
using System.IO;
using System.Text;

namespace BelraVex
{
    public class UEBinaryFile : UEFile
    {
        public UEBinaryFile()
            : base(FILE_TYPE.BINARY)
        {
        }
        
        public UEBinaryFile(Encoding encode)
            : base(FILE_TYPE.BINARY, encode)
        {
        }

        public BinaryReader Reader { get; set; }

        public BinaryWriter Writer { get; set; }

        public override bool Open(string path, OPEN_MODE mode)
        {
            if (!base.Open(path, mode))
            {
                return false;
            }
            // Only OPEN_READ gives a Reader; every other mode gives a Writer, both built on the
            // base's mStream with CurEncoding, which decides how strings are encoded.
            if (mode == OPEN_MODE.OPEN_READ)
            {
                Reader = new BinaryReader(mStream, CurEncoding);
            }
            else
            {
                Writer = new BinaryWriter(mStream, CurEncoding);
            }
            return true;
        }

        public override bool OpenMem(Byte[] buf, OPEN_MODE mode)
        {
            if (!base.OpenMem(buf, mode))
            {
                return false;
            }
            // Same split as Open, applied to mStream once base.OpenMem has accepted buf.
            if (mode == OPEN_MODE.OPEN_READ)
            {
                Reader = new BinaryReader(mStream, CurEncoding);
            }
            else
            {
                Writer = new BinaryWriter(mStream, CurEncoding);
            }
            return true;
        }

        public override void Close()
        {
            // Closing a BinaryWriter or BinaryReader also closes the stream underneath, before
            // base.Close runs.
            if (Writer != null)
            {
                Writer.Close();
            }
            if (Reader != null)
            {
                Reader.Close();
            }

            base.Close();
        }
    }

    public class UETextFile : UEFile
    {
        public UETextFile()
            : base(FILE_TYPE.TEXT)
        {
        }

        public UETextFile(Encoding encode)
            : base(FILE_TYPE.TEXT, encode)
        {
        }

        public StreamReader Reader { get; set; }

        public StreamWriter Writer { get; set; }

        public override bool Open(string path, OPEN_MODE mode)
        {
            if (!base.Open(path, mode))
            {
                return false;
            }
            if (mode == OPEN_MODE.OPEN_READ)
            {
                // detectEncodingFromByteOrderMarks is true, so a byte order mark in the data
                // overrides CurEncoding.
                Reader = new StreamReader(mStream, CurEncoding, true);
            }
            else
            {
                Writer = new StreamWriter(mStream, CurEncoding);
            }
            return true;
        }

        public override bool OpenMem(Byte[] buf, OPEN_MODE mode)
        {
            if (!base.OpenMem(buf, mode))
            {
                return false;
            }
            if (mode == OPEN_MODE.OPEN_READ)
            {
                Reader = new StreamReader(mStream, CurEncoding, true);
            }
            else
            {
                Writer = new StreamWriter(mStream, CurEncoding);
            }
            return true;
        }

        public override void Close()
        {
            if (Writer != null)
            {
                Writer.Close();
            }
            if (Reader != null)
            {
                Reader.Close();
            }

            base.Close();
        }

        public void WriteLine(string format)
        {
            // Needs a write-mode open first, since Writer is only set then.
            Writer.WriteLine(format);
        }

        public string ReadLine(string format = null)
        {
            string result = string.Empty;
            try
            {
                // At end of stream ReadLine returns null, and that null is passed back to the
                // caller; read errors give an empty string instead.
                result = Reader.ReadLine();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(format))
            {
                // format is removed wherever it occurs in the line, e.g. ReadLine("\t") strips
                // every tab.
                result = result.Replace(format, string.Empty);
            }
            return result;
        }
    }
}
