/*
 * Carries a roleid, a vector of HestiaAccountInviteInfo entries and a uclient_sid as Protocol type
 * 1707. The vector is serialized between the two scalars, in both marshal and unmarshal.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAccountInviteInfo_Re : Protocol
{
  public long roleid;
  public RpcDataVector<Rpcdata.HestiaAccountInviteInfo> invites;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 1707;
  public GetAccountInviteInfo_Re() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    invites = new RpcDataVector<Rpcdata.HestiaAccountInviteInfo>();
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    return new GetAccountInviteInfo_Re(){roleid = roleid, invites = (RpcDataVector<Rpcdata.HestiaAccountInviteInfo>)invites.Clone(), uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    // The cast selects the stream overload that takes a Marshal, the same overload unmarshal uses
    // to read the vector back.
    os.marshal((Marshal)invites);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal((Marshal)invites);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Allows sizes up to 20480 and any negative size.
    return size < 0 || !(size > 20480);
  }
}
}
