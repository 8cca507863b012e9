/*
 * Carries only a roleid and a uclient_sid as Protocol type 424, written and read in that order.
 * Clone builds a new instance holding both values.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAllMailAttach : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 424;
  public GetAllMailAttach() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    return new GetAllMailAttach(){roleid = roleid, uclient_sid = uclient_sid};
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
    // Sizes up to 256 pass, as do negative ones; 257 is rejected.
    return size < 0 || !(size > 256);
  }
}
}
