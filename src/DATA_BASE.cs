using System.IO;
using System.Text;

/// <summary>
/// One template record. A record starts with its id and the header of its class, then the body
/// that load_data reads.
/// </summary>
public class DATA_BASE
{
    public uint id;
    public DataMan dataman;

    public virtual void load(Stream s)
    {
        // The reader stays open: the stream belongs to the template file.
        BinaryReader br = new BinaryReader(s, Encoding.UTF8, true);
        id = br.ReadUInt32();
        load_head(br);
        load_data(br);
    }

    /// <summary>
    /// Fields every record of a class family holds before its body.
    /// </summary>
    protected virtual void load_head(BinaryReader br)
    {
    }

    public virtual void load_data(BinaryReader br)
    {
    }
}
