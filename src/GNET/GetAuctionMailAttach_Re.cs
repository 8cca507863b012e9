/*
 * Carries retcode, roleid, uclient_sid, mail_id and a byte have_cash as Protocol type 1035. Each
 * field is written and read in that order.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAuctionMailAttach_Re : Protocol
{
  /// <summary>
  /// This retcode is a uint, unlike the int retcode in the other replies here, so it holds 0 to
  /// 4294967295 and no negative values.
  /// </summary>
  public uint retcode;
  public long roleid;
  public uint uclient_sid;
  public ushort mail_id;
  public byte have_cash;
  public const int PROTOCOL_TYPE = 1035;
  public GetAuctionMailAttach_Re() : base(PROTOCOL_TYPE)
  {
    retcode = 0u;
    roleid = 0L;
    uclient_sid = 0u;
    mail_id = 0;
    have_cash = 0;
  }
  public override object Clone()
  {
    return new GetAuctionMailAttach_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid, mail_id = mail_id, have_cash = have_cash};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(retcode);
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal(mail_id);
    os.marshal(have_cash);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref retcode);
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal(ref mail_id);
    os.unmarshal(ref have_cash);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Sizes up to 128 pass, as do negatives.
    return size < 0 || !(size > 128);
  }
}
}
