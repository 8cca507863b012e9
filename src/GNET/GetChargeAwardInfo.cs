/*
 * Carries an Octets accountid, a roleid and a uclient_sid as Protocol type 226. Unlike most
 * messages here, the Octets field comes first on the wire, and unmarshal reads it first too.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetChargeAwardInfo : Protocol
{
  public Octets accountid;
  public long roleid;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 226;
  public GetChargeAwardInfo() : base(PROTOCOL_TYPE)
  {
    accountid = new Octets();
    roleid = 0L;
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    // accountid is copied through accountid.Clone(); the two scalars are assigned directly.
    return new GetChargeAwardInfo(){accountid = (Octets)accountid.Clone(), roleid = roleid, uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(accountid);
    os.marshal(roleid);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(accountid);
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Negative sizes and sizes up to 256 pass; 257 fails.
    return size < 0 || !(size > 256);
  }
}
}
