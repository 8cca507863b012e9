/*
 * Carries retcode, roleid, a vector of AccountClusterInfo entries and uclient_sid as Protocol type
 * 834. The vector is third on the wire in both marshal and unmarshal.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetClusterRoleList_Re : Protocol
{
  public int retcode;
  public long roleid;
  public RpcDataVector<Rpcdata.AccountClusterInfo> accounts;
  public uint uclient_sid;
  public const int PROTOCOL_TYPE = 834;
  public GetClusterRoleList_Re() : base(PROTOCOL_TYPE)
  {
    retcode = 0;
    roleid = 0L;
    accounts = new RpcDataVector<Rpcdata.AccountClusterInfo>();
    uclient_sid = 0u;
  }
  public override object Clone()
  {
    // The vector is handed to the copy as accounts.Clone(), cast back to its generic type.
    return new GetClusterRoleList_Re(){retcode = retcode, roleid = roleid, accounts = (RpcDataVector<Rpcdata.AccountClusterInfo>)accounts.Clone(), uclient_sid = uclient_sid};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(retcode);
    os.marshal(roleid);
    os.marshal((Marshal)accounts);
    os.marshal(uclient_sid);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref retcode);
    os.unmarshal(ref roleid);
    os.unmarshal((Marshal)accounts);
    os.unmarshal(ref uclient_sid);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Allows sizes up to 1048576, which is 1024 times 1024, and any negative size.
    return size < 0 || !(size > 1048576);
  }
}
}
