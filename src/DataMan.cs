using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The binary template store. File layout (little endian, strings length-prefixed UTF-8 as
/// BinaryReader reads them):
///   int version, int dataVersion;
///   four text tables in this order: text, path, skill text, talk text; each is int count, then
///   count times (uint id, string);
///   int sectionCount; each section is int DATA_TYPE, int recordCount, int byteSize, then the
///   records as DATA_BASE.load reads them (uint id, the class header, the body).
/// byteSize lets a section of an unknown type be skipped.
/// </summary>
public class DataMan
{
    /// <summary>
    /// 资源路径
    /// </summary>
    public const string DATA_PATH = "Data&elements";

    public int version;
    public int dataVersion;

    /// <summary>
    /// One record and its type.
    /// </summary>
    public class DataElement
    {
        public uint id;
        public DATA_TYPE type;
        public DATA_BASE data;
    }

    /// <summary>
    /// The records of one id space by id.
    /// </summary>
    public class DataTable
    {
        Dictionary<uint, DataElement> mElements = new Dictionary<uint, DataElement>();

        public int Count
        {
            get { return mElements.Count; }
        }

        /// <summary>
        /// The first record of an id wins; a later one is refused.
        /// </summary>
        public bool Add(DataElement element)
        {
            if (mElements.ContainsKey(element.id))
            {
                return false;
            }
            mElements.Add(element.id, element);
            return true;
        }

        public DataElement Find(uint id)
        {
            DataElement element;
            return mElements.TryGetValue(id, out element) ? element : null;
        }

        public void Clear()
        {
            mElements.Clear();
        }
    }

    DataTable[] mTables = new DataTable[] { new DataTable(), new DataTable(), new DataTable() };
    Dictionary<uint, string> mTexts = new Dictionary<uint, string>();
    Dictionary<uint, string> mPaths = new Dictionary<uint, string>();
    Dictionary<uint, string> mSkillTexts = new Dictionary<uint, string>();
    Dictionary<uint, string> mTalkTexts = new Dictionary<uint, string>();

    static Dictionary<DATA_TYPE, Type> msRecordTypes;

    /// <summary>
    /// Loads the template file from the resources.
    /// </summary>
    public bool LoadData(string path)
    {
        TextAsset asset = BelraVex.BelraVexRoot.ResMgr.GetAsset(path) as TextAsset;
        if (asset == null)
        {
            BelraVex.UELogMan.LogError("cannot find template data: " + path);
            return false;
        }

        bool ret;
        using (MemoryStream stream = new MemoryStream(asset.bytes))
        {
            ret = Load(stream);
        }
        BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(path, true);
        return ret;
    }

    /// <summary>
    /// Reads a whole template file. A section whose records do not fill exactly its byteSize is
    /// logged and the reading goes on at the next section.
    /// </summary>
    public bool Load(Stream s)
    {
        for (int i = 0; i < mTables.Length; ++i)
        {
            mTables[i].Clear();
        }

        bool ret = true;
        try
        {
            BinaryReader br = new BinaryReader(s, Encoding.UTF8, true);
            version = br.ReadInt32();
            dataVersion = br.ReadInt32();
            // Text tables come first: records look their text up while they load.
            ReadTextTable(br, mTexts);
            ReadTextTable(br, mPaths);
            ReadTextTable(br, mSkillTexts);
            ReadTextTable(br, mTalkTexts);

            int sectionCount = br.ReadInt32();
            for (int i = 0; i < sectionCount; ++i)
            {
                DATA_TYPE type = (DATA_TYPE)br.ReadInt32();
                int count = br.ReadInt32();
                int size = br.ReadInt32();
                long end = s.Position + size;
                if (!ReadSection(s, type, count, end))
                {
                    ret = false;
                }
                s.Seek(end, SeekOrigin.Begin);
            }
        }
        catch (Exception e)
        {
            BelraVex.UELogMan.LogError("template data load error: " + e);
            return false;
        }
        return ret;
    }

    static void ReadTextTable(BinaryReader br, Dictionary<uint, string> table)
    {
        table.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            uint id = br.ReadUInt32();
            table[id] = br.ReadString();
        }
    }

    bool ReadSection(Stream s, DATA_TYPE type, int count, long end)
    {
        Type recordType = GetRecordType(type);
        if (recordType == null)
        {
            BelraVex.UELogMan.LogError("template data: no record class for " + type + ", section skipped");
            return false;
        }

        DataTable table = mTables[(int)GetIDSpace(recordType)];
        try
        {
            for (int i = 0; i < count; ++i)
            {
                DATA_BASE data = (DATA_BASE)Activator.CreateInstance(recordType);
                data.dataman = this;
                data.load(s);
                DataElement element = new DataElement();
                element.id = data.id;
                element.type = type;
                element.data = data;
                if (!table.Add(element))
                {
                    BelraVex.UELogMan.LogError("template data id conflict: type == " + type + ", id == " + data.id);
                }
            }
        }
        catch (Exception e)
        {
            BelraVex.UELogMan.LogError("template data: section " + type + " error: " + e);
            return false;
        }

        if (s.Position != end)
        {
            BelraVex.UELogMan.LogError("template data: section " + type + " size mismatch");
            return false;
        }
        return true;
    }

    /// <summary>
    /// The record class is the type's name without "DT_", in the global namespace or ProtoTable.
    /// </summary>
    static Type GetRecordType(DATA_TYPE type)
    {
        if (msRecordTypes == null)
        {
            msRecordTypes = new Dictionary<DATA_TYPE, Type>();
            foreach (DATA_TYPE dt in Enum.GetValues(typeof(DATA_TYPE)))
            {
                string name = dt.ToString();
                if (!name.StartsWith("DT_"))
                {
                    continue;
                }
                name = name.Substring(3);
                Type t = typeof(DataMan).Assembly.GetType(name) ?? typeof(DataMan).Assembly.GetType("ProtoTable." + name);
                if (t != null && typeof(DATA_BASE).IsAssignableFrom(t))
                {
                    msRecordTypes[dt] = t;
                }
            }
        }
        Type recordType;
        return msRecordTypes.TryGetValue(type, out recordType) ? recordType : null;
    }

    static ID_SPACE GetIDSpace(Type recordType)
    {
        if (typeof(DATA_ESSENCE).IsAssignableFrom(recordType))
        {
            return ID_SPACE.ID_SPACE_ESSENCE;
        }
        if (typeof(PROPERTY_ADDON).IsAssignableFrom(recordType))
        {
            return ID_SPACE.ID_SPACE_ADDON;
        }
        return ID_SPACE.ID_SPACE_CONFIG;
    }

    /// <summary>
    /// Returns the record of the id in the space, or null with DT_INVALID.
    /// </summary>
    public DATA_BASE GetData(uint id, ID_SPACE space, out DATA_TYPE type)
    {
        DataElement element = mTables[(int)space].Find(id);
        if (element == null)
        {
            type = DATA_TYPE.DT_INVALID;
            return null;
        }
        type = element.type;
        return element.data;
    }

    public DATA_TYPE GetDataType(uint id, ID_SPACE space)
    {
        DATA_TYPE type;
        GetData(id, space, out type);
        return type;
    }

    /// <summary>
    /// Name of a config or essence record; empty when there is none.
    /// </summary>
    public string GetNameByID(ID_SPACE space, uint id)
    {
        DATA_TYPE type;
        DATA_BASE data = GetData(id, space, out type);
        DATA_CONFIG config = data as DATA_CONFIG;
        if (config != null)
        {
            return config.name;
        }
        DATA_ESSENCE essence = data as DATA_ESSENCE;
        if (essence != null)
        {
            return essence.name;
        }
        return string.Empty;
    }

    public string GetTextByID(uint id)
    {
        return Lookup(mTexts, id);
    }

    public string GetPathByID(uint id)
    {
        return Lookup(mPaths, id);
    }

    public string GetSkillTextByID(uint id)
    {
        return Lookup(mSkillTexts, id);
    }

    public string GetTalkTextByID(uint id)
    {
        return Lookup(mTalkTexts, id);
    }

    static string Lookup(Dictionary<uint, string> table, uint id)
    {
        string text;
        return table.TryGetValue(id, out text) ? text : string.Empty;
    }
}
