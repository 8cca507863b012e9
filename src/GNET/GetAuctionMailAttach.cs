/*
 * Carries roleid, uclient_sid and a ushort mail_id as Protocol type 1034; marshal and unmarshal
 * both handle them in that order.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAuctionMailAttach : Protocol
{
  public long roleid;
  public uint uclient_sid;
  /// <summary>
  /// As a ushort, mail_id ranges from 0 to 65535.
  /// </summary>
  public ushort mail_id;
  public const int PROTOCOL_TYPE = 1034;
  public GetAuctionMailAttach() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    uclient_sid = 0u;
    mail_id = 0;
  }
  public override object Clone()
  {
    return new GetAuctionMailAttach(){roleid = roleid, uclient_sid = uclient_sid, mail_id = mail_id};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal(mail_id);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal(ref mail_id);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Negative sizes and sizes up to 128 pass; 129 fails.
    return size < 0 || !(size > 128);
  }
}
}
