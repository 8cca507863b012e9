/*
 * Carries only a roleid and a uclient_sid as Protocol type 982, written and read in that order.
 * Clone builds a new instance holding both values.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAllMapOwnerLeague : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 982;
  public GetAllMapOwnerLeague() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    return new GetAllMapOwnerLeague(){roleid = roleid, uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Only sizes up to 64, or negative sizes, pass; 65 fails.
    return size < 0 || !(size > 64);
  }
}
}
