/*
 * Carries retcode, roleid, uclient_sid and a vector of MapOwnerLeague entries as Protocol type
 * 983. Both directions handle the four fields in the same order, with owner_infos last.
 */
using GNET;
using GNET.Common;
namespace GNET
{
public class GetAllMapOwnerLeague_Re : Protocol
{
  public int retcode;
  public long roleid;
  public uint uclient_sid;
  public RpcDataVector<Rpcdata.MapOwnerLeague> owner_infos;
  public const int PROTOCOL_TYPE = 983;
  public GetAllMapOwnerLeague_Re() : base(PROTOCOL_TYPE)
  {
    retcode = 0;
    roleid = 0L;
    uclient_sid = 0u;
    owner_infos = new RpcDataVector<Rpcdata.MapOwnerLeague>();
  }
  public override object Clone()
  {
    // owner_infos is given to the copy as owner_infos.Clone(), cast back to
    // RpcDataVector<Rpcdata.MapOwnerLeague>.
    return new GetAllMapOwnerLeague_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid, owner_infos = (RpcDataVector<Rpcdata.MapOwnerLeague>)owner_infos.Clone()};
  }
  public override OctetsStream marshal(OctetsStream os)
  {
    os.marshal(retcode);
    os.marshal(roleid);
    os.marshal(uclient_sid);
    os.marshal((Marshal)owner_infos);
    return os;
  }
  public override OctetsStream unmarshal(OctetsStream os)
  {
    os.unmarshal(ref retcode);
    os.unmarshal(ref roleid);
    os.unmarshal(ref uclient_sid);
    os.unmarshal((Marshal)owner_infos);
    return os;
  }
  internal override bool SizePolicy(int size)
  {
    // Negative sizes and sizes up to 1024 pass; 1025 fails.
    return size < 0 || !(size > 1024);
  }
}
}
