/*
 * Writes NPC service requests to a stream. The base class writes its ushort type, while the
 * transmit override writes idTemp and idLine.
 */
using GNET.Common;

//NPC服务主类
public class UENPCSev
{
	public ushort	sevType;
    public UENPCSev(ushort type){
        sevType = type;
    }
    public virtual OctetsStreamLE Marshal(OctetsStreamLE os)
    {
        // A null stream returns null and writes nothing.
        if (os == null) { return null; }
        os.marshal(sevType);
        return os;
    }
}

//传送服务类
public class UENPCSevTransmit : UENPCSev
{
    public ushort idTemp;
    public ushort idLine;
    /// <summary>
    /// Stores the transmit service type in sevType.
    /// </summary>
    public UENPCSevTransmit() : base((ushort)Def.TYPESEV.TYPE_TRANSMIT) { }

    public override OctetsStreamLE Marshal(OctetsStreamLE os)
    {
        if (os == null) { return null; }
        os.marshal(idTemp);
        os.marshal(idLine);
        return os;
    }
}
