/*
 * Carries a roleid, a vector of AccountClusterInfo entries and a uclient_sid as Protocol type 833,
 * serialized in that order in both directions.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetClusterRoleList : Protocol
{
  public long roleid;
  public RpcDataVector<Rpcdata.AccountClusterInfo> accounts;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 833;
  public GetClusterRoleList() : base(PROTOCOL_TYPE)
  {
    roleid = 0L;
    accounts = new RpcDataVector<Rpcdata.AccountClusterInfo>();
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    // accounts is copied through its own Clone; the two scalars are assigned directly.
    return new GetClusterRoleList(){roleid = roleid, accounts = (RpcDataVector<Rpcdata.AccountClusterInfo>)accounts.Clone(), uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(roleid);
    os.marshal((Marshal)accounts);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref roleid);
    os.unmarshal((Marshal)accounts);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // The limit is 409600, far above the simple requests here; negative sizes also pass.
    return size < 0 || !(size > 409600);
  }
}
}
