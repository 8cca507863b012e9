/*
 * Carries a roleid followed by an Octets accountid as Protocol type 1706; the read order in
 * unmarshal mirrors the write order in marshal.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAccountInviteInfo : Protocol
{
  public long roleid;
  public Octets accountid;
  public const int PROTOCOL_TYPE = 1706;
  public GetAccountInviteInfo() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    accountid = new Octets();
  }
  public override object Clone()
  {
    // accountid reaches the copy through accountid.Clone() rather than as the same reference.
    return new GetAccountInviteInfo(){roleid = roleid, accountid = (Octets)accountid.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(accountid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(accountid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Sizes up to 512 pass, negatives included.
    return size < 0 || !(size > 512);
  }
}
}
