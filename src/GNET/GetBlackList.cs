/*
 * Carries only a roleid and a uclient_sid as Protocol type 828, written and read in that order.
 * Clone builds a new instance holding both values.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetBlackList : Protocol
{
  public long roleid;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 828;
  public GetBlackList() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    return new GetBlackList(){roleid = roleid, uclient_sid = uclient_sid};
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
    // Sizes up to 128 pass, as do negatives; 129 is rejected.
    return size < 0 || !(size > 128);
  }
}
}
