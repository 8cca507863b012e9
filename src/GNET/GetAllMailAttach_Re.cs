/*
 * Carries retcode, roleid, uclient_sid and a UShortVector of mail_ids as Protocol type 425. The
 * four fields appear in that order on the wire for both marshal and unmarshal.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAllMailAttach_Re : Protocol
{
  public int retcode;
  public long roleid;
  public uint uclient_sid;
  public UShortVector mail_ids;
  public const int PROTOCOL_TYPE = 425;
  public GetAllMailAttach_Re() : base(PROTOCOL_TYPE)
  {
    retcode = 0;
    roleid = 0L;
    uclient_sid = 0u;
    mail_ids = new UShortVector();
  }
  public override object Clone()
  {
    return new GetAllMailAttach_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid, mail_ids = (UShortVector)mail_ids.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(retcode);
    os.marshal(roleid);
    os.marshal(uclient_sid);
    // The cast to Marshal routes mail_ids through the stream overload for Marshal objects,
    // matching the read in unmarshal.
    os.marshal((Marshal)mail_ids);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref retcode);
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal((Marshal)mail_ids);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Sizes up to 4096 pass, as do negatives; 4097 fails.
    return size < 0 || !(size > 4096);
  }
}
}
