using System;
using System.IO;
using System.Text;

namespace BelraVex
{
    public enum FILE_TYPE
    {
        BINARY,
        TEXT,
    }

    public enum OPEN_MODE
    {
        OPEN_READ,
        OPEN_WRITE_CREATE,
    }

    /// <summary>
    /// A file on disk or in memory behind one stream; UEBinaryFile and UETextFile put their
    /// readers and writers over mStream.
    /// </summary>
    public class UEFile
    {
        protected Stream mStream;
        FILE_TYPE mType;
        Encoding mEncoding;

        public UEFile(FILE_TYPE type)
            : this(type, Encoding.UTF8)
        {
        }

        public UEFile(FILE_TYPE type, Encoding encode)
        {
            mType = type;
            mEncoding = encode;
        }

        public FILE_TYPE Type
        {
            get { return mType; }
        }

        public Encoding CurEncoding
        {
            get { return mEncoding; }
        }

        /// <summary>
        /// OPEN_READ needs an existing file; OPEN_WRITE_CREATE creates or empties it, with its
        /// folder. Returns false when the file cannot be opened.
        /// </summary>
        public virtual bool Open(string path, OPEN_MODE mode)
        {
            Close();
            try
            {
                if (mode == OPEN_MODE.OPEN_READ)
                {
                    if (!File.Exists(path))
                    {
                        return false;
                    }
                    mStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {
                    string dir = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    mStream = new FileStream(path, FileMode.Create, FileAccess.Write);
                }
            }
            catch (Exception e)
            {
                UELogMan.LogError("UEFile open error: " + path + "\n" + e);
                mStream = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads from the buffer, or writes into a growing memory stream (the buffer is not used
        /// for writing).
        /// </summary>
        public virtual bool OpenMem(Byte[] buf, OPEN_MODE mode)
        {
            Close();
            if (mode == OPEN_MODE.OPEN_READ)
            {
                if (buf == null)
                {
                    return false;
                }
                mStream = new MemoryStream(buf, false);
            }
            else
            {
                mStream = new MemoryStream();
            }
            return true;
        }

        public bool OpenRead(string path)
        {
            return Open(path, OPEN_MODE.OPEN_READ);
        }

        public bool OpenRead(Byte[] buf)
        {
            return OpenMem(buf, OPEN_MODE.OPEN_READ);
        }

        public bool OpenWrite(string path, OPEN_MODE mode)
        {
            return Open(path, mode);
        }

        public virtual void Close()
        {
            if (mStream != null)
            {
                mStream.Close();
                mStream = null;
            }
        }
    }
}
