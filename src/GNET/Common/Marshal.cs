namespace GNET.Common
{
    /// <summary>
    /// Anything that writes itself to and reads itself from an OctetsStream.
    /// </summary>
    public interface Marshal
    {
        OctetsStream marshal(OctetsStream os);
        OctetsStream unmarshal(OctetsStream os);
    }
}
